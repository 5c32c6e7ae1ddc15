/*
 * Shows an animated loading label and loads the scene chosen for the current screen size.
 * CallLoading reveals the label, starts the dot animation, picks the scene index from
 * GameInfo.screenType and loads it asynchronously. BackLevelLoad picks the same index and loads it
 * at once. Awake must run first, because it hides the label and caches the TextMesh that the
 * animation writes to.
 */
using System.Collections;
using UnityEngine;

public class IntroControl : MonoBehaviour
{
  public GameObject intro;
  public GameObject loading;
  private string _path;
  private TextMesh tm;
  private int loadScene = 1;

  private void Awake()
  {
    this.loading.active = false;
    this.tm = this.loading.GetComponent<TextMesh>();
  }

  public void CallLoading()
  {
    this.loading.active = true;
    this.StartCoroutine(this.CallLoadingTiming());
    switch (GameInfo.screenType)
    {
      case GameInfo.ScreenType.size_480x320:
        this.loadScene = 1;
        break;
      case GameInfo.ScreenType.size_960x640:
        this.loadScene = 1;
        break;
      case GameInfo.ScreenType.size_800x480:
        this.loadScene = 2;
        break;
      case GameInfo.ScreenType.size_854x480:
        this.loadScene = 3;
        break;
      case GameInfo.ScreenType.size_1280x720:
        this.loadScene = 4;
        break;
      case GameInfo.ScreenType.size_960x540:
        this.loadScene = 4;
        break;
      case GameInfo.ScreenType.size_1024x600:
        this.loadScene = 3;
        break;
      case GameInfo.ScreenType.size_1280x768:
        this.loadScene = 3;
        break;
    }
    // This is started after the switch because a coroutine runs up to its first yield inside
    // StartCoroutine, so LoadLevelAsync reads loadScene right here; for example, screenType 3
    // (854x480) loads scene 3.
    this.StartCoroutine(this.LoadLevelTiming());
  }

  public void BackLevelLoad()
  {
    switch (GameInfo.screenType)
    {
      case GameInfo.ScreenType.size_480x320:
        this.loadScene = 1;
        break;
      case GameInfo.ScreenType.size_960x640:
        this.loadScene = 1;
        break;
      case GameInfo.ScreenType.size_800x480:
        this.loadScene = 2;
        break;
      case GameInfo.ScreenType.size_854x480:
        this.loadScene = 3;
        break;
      case GameInfo.ScreenType.size_1280x720:
        this.loadScene = 4;
        break;
      case GameInfo.ScreenType.size_960x540:
        this.loadScene = 4;
        break;
      case GameInfo.ScreenType.size_1024x600:
        this.loadScene = 3;
        break;
      case GameInfo.ScreenType.size_1280x768:
        this.loadScene = 3;
        break;
    }
    // Loads synchronously and shows no loading label; with screenType still -1, no case matches
    // and the scene is 1 unless an earlier call changed loadScene.
    Application.LoadLevel(this.loadScene);
  }

  private IEnumerator LoadLevelTiming()
  {
    yield return Application.LoadLevelAsync(this.loadScene);
  }

  private IEnumerator CallLoadingTiming()
  {
    bool temp = true;
    // Never ends on its own: the four texts cycle every 0.2 s, 0.8 s per loop, until the coroutine
    // stops or its object is destroyed.
    while (temp)
    {
      this.tm.text = "loading";
      yield return new WaitForSeconds(0.2f);
      this.tm.text = "loading.";
      yield return new WaitForSeconds(0.2f);
      this.tm.text = "loading..";
      yield return new WaitForSeconds(0.2f);
      this.tm.text = "loading...";
      yield return new WaitForSeconds(0.2f);
    }
  }
}
