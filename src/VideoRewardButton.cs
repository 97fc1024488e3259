/*
 * Polls AdsManager each frame. It requests a new rewarded video when the status is null, done or
 * failed, and shows the button only while a video is loaded. LoadVideoReward plays the video if it
 * is still loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoRewardButton : MonoBehaviour {
  public Button videoRewardButton;

  void Start() {

  }

  void Update() {
    if (AdsManager.videoRewardStatus == null || AdsManager.videoRewardStatus == "done" || AdsManager.videoRewardStatus == "failed") {
        AdsManager.RequestVideoReward();
    }

    if (AdsManager.videoRewardStatus == "loaded") {
        videoRewardButton.gameObject.SetActive(true);
    } else {
        videoRewardButton.gameObject.SetActive(false);
    }
  }



  public void LoadVideoReward() {
    // The status is checked again because it can change between the frame that showed the button
    // and the click.
    if (AdsManager.videoRewardStatus == "loaded") {
        AdsManager.ShowVideoReward();
    }
  }
}
