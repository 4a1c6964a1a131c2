/*
 * Holds the text fields and picture of one leaderboard row; setProfilePicture puts the texture
 * from a Facebook result onto the picture's material as its main texture.
 */
using UnityEngine;

public class LeaderboardObject : MonoBehaviour {

    public tk2dTextMesh rankText, nameText, scoreText;
    public GameObject profilePic;

    public void setProfilePicture(FBResult r)
    {
        profilePic.renderer.material.SetTexture("_MainTex", r.Texture);
    }

}
