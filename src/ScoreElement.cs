/*
 * Caches a leaderboard row's name, score and picture components when it wakes, so that
 * FaceBookManager's leaderboard callbacks can fill them in.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class ScoreElement : MonoBehaviour {

    [HideInInspector]
    public Image UserImage;
    [HideInInspector]
    public Text UserName;
    public Text UserScore;

    void Awake()
    {
        // The row must have children with these exact names, or the lookup returns null and the
        // GetComponent call throws.
        var UserNameObj = transform.Find("FirendName");
        var UserScoreObj = transform.Find("FirendScore");

        UserName = UserNameObj.GetComponent<Text>();
        UserScore = UserScoreObj.GetComponent<Text>();

        var UserImageObj = transform.Find("FirendPic");
        UserImage = UserImageObj.GetComponent<Image>();
    }

}
