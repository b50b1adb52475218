using System;
using System.Collections.Generic;
using Facebook.MiniJSON;
 using Facebook.Unity;
 using UnityEngine.UI;
using UnityEngine;


/// <summary>
/// Single scene-wide bridge to the Facebook SDK; UI code calls in through Instance and hears about
/// results through the public delegate fields below.
/// </summary>
public class FaceBookManager : MonoBehaviour
{

    //Record Management Variable
    private static FaceBookManager _instance = null;



    //Events
    public delegate void OnComplateFBLogin(IResult result);//this is delegate means event register
   public OnComplateFBLogin onComplateLogin;//This is events

    // Facebook Share Delegate and refernce
    public delegate void OnComplateFBShare(IResult result);//this is delegate means event register
    public OnComplateFBShare onComplateFBShare;//This is events

    //Invite Complate Delegate and Refrence
    public delegate void OnInviteResult(IResult result);//this is delegate means event register
    public OnInviteResult onInviteResult;//This is events

    //Challange Complate Delegate and Refrence

    public delegate void OnChallangeResult(IAppRequestResult result);//this is delegate means event register
    public OnChallangeResult onChallangeResult;//This is events


    //Submite score complate
    public delegate void OnSubmitedScore(IResult result);//this is delegate means event register
    public OnSubmitedScore onSubmitedScore;//This is events

    //record list
    public List<object> ScoreList = null;






    //this is Instance
    public static FaceBookManager Instance
    {
        get
        {
            // AddComponent runs Awake at once on the new active object, and Awake assigns
            // _instance, so the getter never returns null.
            if (_instance == null)
            {
                var fbManagerObject = new GameObject("FaceBookManager");
                fbManagerObject.AddComponent<FaceBookManager>();
            }
            return _instance;
        }
    }



    //user profile
    public bool IsLoggedIn { get; set; }//this is for is user is looged in
    public string UserName { get; set; }//this is get user name
    public Sprite UserPic { get; set; }//this is getting user profile pic

    //invite member by link
    public string AppLinkURL { get; set; }//this is for app link

    void Awake()
    {
        // A later FaceBookManager overwrites this reference, so Instance hands out the one that
        // woke most recently.
        _instance = this;  //this is refrence of self

    }

    public void Init()
    {
        //this is invoke facebook unity sdk for initlization
        if (!FB.IsInitialized)
            FB.Init(SetInit, SetOnHide);
        else
            IsLoggedIn = FB.IsLoggedIn;
    }

    private void SetInit()
    {
        if (FB.IsLoggedIn)
        {
            Debug.Log("FaceBook Is LogedIn");
        }
        else
        {
            Debug.Log("FaceBook Is NOT LogedIn");
        }

        IsLoggedIn = FB.IsLoggedIn;

    }


    private void SetOnHide(bool isGameShown)
    {
        // Freezes game time while an SDK dialog covers the game and restores normal speed when the
        // game is shown again.
        if (!isGameShown)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
    }


    //This if for getting user profile
    public void GetProfile()
    {
        FB.API("/me?fields=first_name", HttpMethod.GET, DisplayUserName);
        FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, DisplayUserPic);
        FB.GetAppLink(DealWithAppLink);
       
    }


    //This is Call back for diplay user name
    private void DisplayUserName(IResult result)
    {
        if (result.Error == null)
        {
            // Concatenating with an empty string turns the dictionary value into text, giving an
            // empty name instead of throwing if the value is null.
            UserName = "" + result.ResultDictionary["first_name"];

        }
        else
        {
            Debug.Log(result.Error);
        }
    }


    //This is Call back for display user pic
    private void DisplayUserPic(IGraphResult result)
    {
        if (result.Texture != null)
        {
            // The rect is 128 by 128 to match the size asked for in GetProfile; the pivot is the
            // bottom-left corner.
            UserPic = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
        }
    }

    //Deal with App Link

    private void DealWithAppLink(IAppLinkResult result)
    {
        if (!string.IsNullOrEmpty(result.Url))
        {
            AppLinkURL = result.Url;
            Debug.Log(AppLinkURL);
        }
        else
        {
            // Fallback so Share and Invite always have a string to build a Uri from once the app
            // link answer has arrived.
            AppLinkURL = "https://google.com";
        }
    }

    #region Share By email or message or other application
    public void Share()
    {
        // AppLinkURL must be set before this call, because new Uri throws on null, so the app link
        // answer from GetProfile has to be in first.
        FB.FeedShare(
                    string.Empty,
                    new Uri(AppLinkURL),
                    "Crazy Colors",
                    "Caption",
                    "Check This Game",
                    new Uri("http://studio.example/assets/images/logo.png"),
                    string.Empty,
                    ShareCallBack);
    }

    private void ShareCallBack(IResult result)
    {
        if (onComplateFBShare != null)
        {
            Debug.Log("FromDelegate");
            onComplateFBShare(result);
        }
    }
    #endregion



    #region Login

    //This is function for calling login

    public void FBLogin()
    {
        var permissions = new List<string>();
        permissions.Add("publish_actions");

        FB.LogInWithPublishPermissions(permissions, FBLoginCallBack);
    }


    /// <summary>
    /// Subscribers hear about every login attempt, whether or not it succeeded.
    /// </summary>
    public void FBLoginCallBack(IResult result)
    {
        if (FB.IsLoggedIn)
        {//if process complet success
            IsLoggedIn = true;
            GetProfile();
        }
        try
        {
            // The leaderboard button shows the leaderboard icon when logged in and the Facebook
            // icon otherwise.
            if (FB.IsLoggedIn)
                LbButton.image.sprite = LeaderBoardImage;
            else
                LbButton.image.sprite = FacebookImage;
    }
        catch (Exception) { }
        if (onComplateLogin != null)
        {

            onComplateLogin(result);// this is register a call back function
        }
    }
#endregion


    #region Invite user
    //Create Invite Box

    public void Invite()
    {
        FB.Mobile.AppInvite(new Uri(AppLinkURL), new Uri("http://studio.example/assets/images/logo.png"), InviteCallBack);
    }

    private void InviteCallBack(IResult result)
    {
        if(onInviteResult!=null)
        {
            onInviteResult(result);
        }
    }
    #endregion


    #region Challange
    public void InviteForChallange()
    {
        // Opens the request dialog for up to 20 friends; the data string travels with the request.
        FB.AppRequest(
                        "Come And Challange me",       // Message to display on the challenge dialog
                          null,                          // To
                          null,                          // Filters
                          null,                          // Exclusions
                          20,                            // Max recipients
                          "Crazy Twister",                    // Data payload encoded in a string that is
                                                         // sent to the next incarnation of your app.
                          "Come And Play",        // The title to display in the challenge dialog.
                          ChallangeCallBack);             // Callback that will handle the response.
    }
    private void ChallangeCallBack(IAppRequestResult result)
    {
        if(onChallangeResult!=null)
        {
            onChallangeResult.Invoke(result);
        }
    }

    #endregion

    #region Leader Borad

    public void ShowLeaderBoard()
    {
        FB.API("app/scores?fields=score,user.limit(10)", HttpMethod.GET, LeaderCallBack);
    }

    [Header("Screen Buttons")]
    public Button LbButton;
    public Sprite LeaderBoardImage;
    public Sprite FacebookImage;

    public List<ScoreElement> ScoreElements = new List<ScoreElement>(10);

    public GameObject ScorllListparent;
    public GameObject ScorllViewMain;
    public GameObject ObjectPrefab;

    private void LeaderCallBack(IResult result)
    {
        ScorllViewMain.SetActive(true);

        Debug.Log(result.RawResult);
        // Expected shape: a "data" list whose entries carry "score" and a "user" with "name" and
        // "id".
        Dictionary<string, object> response = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
        if (response == null || !response.ContainsKey("data"))
            return;
        ScoreList = (List<object>)response["data"];
        Debug.Log(ScoreList.Count.ToString() + " Total");
        // i counts only rows filled without error, so a bad entry leaves no gap; with 7 good
        // entries, slots 0 to 6 are shown.
        int i = 0;
        foreach (var item in ScoreList)
        {
            try
            {
                Dictionary<string, object> entry = (Dictionary<string, object>)item;
                Dictionary<string, object> user = (Dictionary<string, object>)entry["user"];
                Debug.Log("User Name:- " + user["name"] + " Score:- " + entry["score"]);

                ScoreElements[i].gameObject.SetActive(true);
                ScoreElements[i].UserName.text = user["name"].ToString();
                ScoreElements[i].UserScore.text = entry["score"].ToString();
                ScoreElements[i].transform.parent = ScorllListparent.transform;

                GetPhotoOf_friend(user["id"].ToString(), i);
                i++;
            }
            catch (System.Exception e)
            {
                Debug.Log(e.ToString());
            }
        }

        // Hides every slot past the last filled row, stopping at 20 or the number of slots,
        // whichever is smaller.
        for (int j = i; j < 20 && j < ScoreElements.Count; j++)
        {
            ScoreElements[j].gameObject.SetActive(false);
        }
    }

    private void GetPhotoOf_friend(string id, int index)
    {

        // index is captured per request, so each picture lands on its own row even if the
        // responses arrive out of order.
        FB.API(id + "/picture?type=square&height=128&width=128", HttpMethod.GET, result =>
        {
            if (result.Error != null)
            {
                Debug.Log("Error");
            }
            else
            {

                try
                {
                    Sprite picture = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());

                    ScoreElements[index].UserImage.sprite = picture;
                    Debug.Log(result.ToString());
                }
                catch (System.Exception)
                {

                }
            }
        });
    }
    #endregion

    #region Set Score
    public void SetScore(int Score) //this is method for setscore
    {
        Debug.Log("Score......" + Score);
        WWWForm scoreForm = new WWWForm();
        // The score is sent as a text form field.
        scoreForm.AddField("score", Score.ToString());

        FB.API("me/scores", HttpMethod.POST, SetScoreCallBack, scoreForm);
    }

    private void SetScoreCallBack(IResult result)
    {   
        if(onSubmitedScore!=null)
        {
            onSubmitedScore(result);
        }


        Debug.Log("Score Call Back"+result.RawResult);
    }
    #endregion



    //Close Leader Borad Screen
    public void LeaderBoardClose()
    {
      
        ScorllViewMain.SetActive(false);

    }

}
