/*
 * Runs the end-of-level screen. Start looks up the engine components on "_GameEngine", preloads
 * the next level prefab and starts ShowScore, which reveals up to three stars one after another
 * while the score text climbs by 10000 per star. If a new best was set, ShowScore then shows a
 * marker and the new best score. Each frame, Update casts a ray from the mouse, and the first
 * click on a named button goes to TouchedButton. TouchedButton cleans the game and then builds a
 * menu, restarts, or moves playLevel forward and readies the next level through ReadyTiming,
 * destroying this screen object on every path except the unmatched-name case.
 */
using UnityEngine;
using System.Collections;
using System.Timers;

/// <summary>
/// Display the final score and the menu select
/// </summary>
public class LevelComplete : MonoBehaviour {

    /// <summary>
    /// Awake and ShowScore index entries 0 to 2, so this array needs at least three stars.
    /// </summary>
    public GameObject[] star;
    /// <summary>
    /// Texture put on each star once its shrink finishes.
    /// </summary>
    public Texture2D starTex;
    public GameObject score;
    public GameObject best;
    /// <summary>
    /// Hidden in Awake and shown only when GameInfo.showCongraturation is set.
    /// </summary>
    public GameObject bestMark;

    private GameEngine _game;
    private MenuControl _menu;
    private AudioControl _audio;

    private RaycastHit myhit = new RaycastHit();
    private Ray myray;
    /// <summary>
    /// Latch so that a single button click is acted on; it is set back to true only when the click
    /// lands on a collider with an unrecognised name.
    /// </summary>
    private bool checkOne = true;
    /// <summary>
    /// Scale each star snaps to after its three shrink steps, so repeated float subtraction cannot
    /// leave it slightly off.
    /// </summary>
    private Vector3 smallScale = new Vector3(1.56f, 1.5f, 2);

    void Awake()
    {
        // Stars and marker start hidden so ShowScore can switch them on one at a time.
        bestMark.active = false;
        for (int i = 0; i < 3; i++ )
        {
            star[i].active = false;
        }
    }
    void Start()
    {
        GameObject _engine = GameObject.Find("_GameEngine");
        _game = _engine.GetComponent<GameEngine>();
        _menu = _engine.GetComponent<MenuControl>();
        _audio = _engine.GetComponent<AudioControl>();

        // Shows the previous best first; ShowScore replaces it if a new best was set.
        best.GetComponent<TextMesh>().text = GameInfo.oldBestScore.ToString();

        // Fills the slot the "next" path will use. With playLevel 5, "_Levels/Level6" goes into
        // level[5], and after "next" raises playLevel to 6, ReadyTiming checks level[playLevel -
        // 1], which is level[5]. The limit of 80 stops loading beyond Level80.
        if (GameInfo.playLevel < 80)
        {
            string path = "_Levels/Level" + (GameInfo.playLevel + 1).ToString();
            _game.level[GameInfo.playLevel] = Resources.Load(path) as GameObject;
        }

        StartCoroutine(ShowScore());
    }

    /// <summary>
    /// Each branch repeats the same reveal once per earned star. When currentStar is not 1, 2 or 3,
    /// no star appears and the score text is left unchanged.
    /// </summary>
    IEnumerator ShowScore()
    {
        float gapTime = 0.3f;
        TextMesh tm = score.GetComponent<TextMesh>();
        yield return new WaitForSeconds(gapTime);

        int cnt = 0;
        float minusX = 0;
        float minusY = 0;

        if (GameInfo.currentStar == 1)
        {
            yield return new WaitForSeconds(gapTime);
            star[0].active = true;
            _audio.CommonAudio(1);

            // Three frames each take 0.624 off x and 0.6 off y, 1.872 and 1.8 in total. A star
            // starting at (3.432, 3.3) would end exactly on smallScale; any other start is snapped
            // there afterwards anyway.
            while (cnt < 3)
            {
                Vector3 temp = star[0].transform.localScale;
                minusX = temp.x - 0.624f;
                minusY = temp.y - 0.6f;
                star[0].transform.localScale = new Vector3(minusX, minusY, 2);
                cnt++;
                // Yielding a plain value resumes the coroutine on the next frame, so each shrink
                // step is drawn.
                yield return true;
            }
            star[0].transform.localScale = smallScale;
            if (GameInfo.playScore < 0) { GameInfo.playScore = 0; }
            // The shot bonus is (100 - shootCount) * 100, added to 10000 per star. With shootCount
            // 12 and one star, this gives 8800 + 10000 = 18800.
            tm.text = ((100 - GameInfo.shootCount) * 100 + 10000).ToString();
            star[0].renderer.material.mainTexture = starTex;

            yield return new WaitForSeconds(0.2f);
        }
        else if (GameInfo.currentStar == 2)
        {
            yield return new WaitForSeconds(gapTime);
            star[0].active = true;
            _audio.CommonAudio(1);

            while (cnt < 3)
            {
                Vector3 temp = star[0].transform.localScale;
                minusX = temp.x - 0.624f;
                minusY = temp.y - 0.6f;
                star[0].transform.localScale = new Vector3(minusX, minusY, 2);
                cnt++;
                yield return true;
            }
            star[0].transform.localScale = smallScale;
            tm.text = ((100 - GameInfo.shootCount) * 100 + 10000).ToString();
            star[0].renderer.material.mainTexture = starTex;
            yield return new WaitForSeconds(0.3f);


            star[1].active = true;
            _audio.CommonAudio(1);
            cnt = 0;
            while (cnt < 3)
            {
                Vector3 temp = star[1].transform.localScale;
                minusX = temp.x - 0.624f;
                minusY = temp.y - 0.6f;
                star[1].transform.localScale = new Vector3(minusX, minusY, 2);
                cnt++;
                yield return true;
            }
            star[1].transform.localScale = smallScale;
            // Same bonus, with 20000 now that the second star is shown.
            tm.text = ((100 - GameInfo.shootCount) * 100 + 20000).ToString();
            star[1].renderer.material.mainTexture = starTex;
            yield return new WaitForSeconds(0.2f);
        }
        else if (GameInfo.currentStar == 3)
        {
            yield return new WaitForSeconds(gapTime);
            star[0].active = true;
            _audio.CommonAudio(1);

            while (cnt < 3)
            {
                Vector3 temp = star[0].transform.localScale;
                minusX = temp.x - 0.624f;
                minusY = temp.y - 0.6f;
                star[0].transform.localScale = new Vector3(minusX, minusY, 2);
                cnt++;
                yield return true;
            }
            star[0].transform.localScale = smallScale;
            tm.text = ((100 - GameInfo.shootCount) * 100 + 10000).ToString();
            star[0].renderer.material.mainTexture = starTex;
            yield return new WaitForSeconds(0.3f);


            star[1].active = true;
            _audio.CommonAudio(1);
            cnt = 0;
            while (cnt < 3)
            {
                Vector3 temp = star[1].transform.localScale;
                minusX = temp.x - 0.624f;
                minusY = temp.y - 0.6f;
                star[1].transform.localScale = new Vector3(minusX, minusY, 2);
                cnt++;
                yield return true;
            }
            star[1].transform.localScale = smallScale;
            tm.text = ((100 - GameInfo.shootCount) * 100 + 20000).ToString();
            star[1].renderer.material.mainTexture = starTex;
            yield return new WaitForSeconds(0.3f);

            star[2].active = true;
            _audio.CommonAudio(1);
            cnt = 0;
            while (cnt < 3)
            {
                Vector3 temp = star[2].transform.localScale;
                minusX = temp.x - 0.624f;
                minusY = temp.y - 0.6f;
                star[2].transform.localScale = new Vector3(minusX, minusY, 2);
                cnt++;
                yield return true;
            }
            star[2].transform.localScale = smallScale;
            // With shootCount 12 and three stars, this gives 8800 + 30000 = 38800.
            tm.text = ((100 - GameInfo.shootCount) * 100 + 30000).ToString();
            star[2].renderer.material.mainTexture = starTex;
            yield return new WaitForSeconds(0.2f);
        }

        // Runs after whichever star sequence played, so the best-score change comes last.
        if (GameInfo.showCongraturation)
        {
            yield return new WaitForSeconds(0.5f);
            bestMark.active = true;
            _audio.CommonAudio(2);
            best.GetComponent<TextMesh>().text = GameInfo.bestScore.ToString();
        }
    }

    void Update () {
        // Only colliders within 5 units of the camera along this ray can be clicked.
        myray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(myray, out myhit, 5f))
        {
            // Once checkOne is cleared, later clicks are ignored until this object is destroyed or
            // the latch is reset.
            if (Input.GetMouseButtonDown(0) && checkOne)
            {
                checkOne = false;
                if (myhit.collider.name == "GoToLevel")
                {
                    TouchedButton("golevel");
                }
                else if (myhit.collider.name == "Next")
                {
                    TouchedButton("next");
                }
                else if (myhit.collider.name == "Restart")
                {
                    TouchedButton("restart");
                }
                else if (myhit.collider.name == "GoHome")
                {
                    TouchedButton("menu");
                }
                else
                {
                    // A click on any other collider must not lock the buttons, so the latch is
                    // reopened.
                    checkOne = true;
                }
            }
        }
    }

    void TouchedButton(string act)
    {
        // The menu sound plays for every action, including names that match no case.
        _audio.CommonAudio(GameInfo.CommonAudios.menu);
        switch (act)
        {
            case "menu":
                GameInfo.gameState = GameInfo.GameStates.menu;
                // Only the "menu" path restores Time.timeScale to 1 here.
                Time.timeScale = 1;
                _game.CleanGame();
                _menu.GenerateMenu("main");
                Destroy(gameObject);
                break;
            case "golevel":
                GameInfo.gameState = GameInfo.GameStates.menu;
                _game.CleanGame();
                _menu.GenerateMenu("level");
                Destroy(gameObject);
                break;
            case "restart":
                _game.CleanGame();
                _game.Ready();
                Destroy(gameObject);
                break;
            case "next":
                // Set before any branch runs, so it stays true even when a package menu is shown
                // instead.
                GameInfo.isNext = true;

                // Checked first, so the last level goes to the package menu even when it equals
                // 20, 40 or 60.
                if (GameInfo.playLevel == GameInfo.lastLevel)
                {
                    GameInfo.gameState = GameInfo.GameStates.menu;
                    _game.CleanGame();
                    _menu.GenerateMenu("package");
                    Destroy(gameObject);
                }
                else if (GameInfo.playLevel == 20)
                {
                    if (GameInfo.openPack2)
                    {
                        GameInfo.playLevel++;
                        StartCoroutine(ReadyTiming());
                    }
                    else
                    {
                        GameInfo.gameState = GameInfo.GameStates.menu;
                        _game.CleanGame();
                        _menu.GenerateMenu("package");
                        Destroy(gameObject);
                    }
                }
                else if (GameInfo.playLevel == 40)
                {
                    if (GameInfo.openPack3)
                    {
                        GameInfo.playLevel++;
                        StartCoroutine(ReadyTiming());
                    }
                    else
                    {
                        GameInfo.gameState = GameInfo.GameStates.menu;
                        _game.CleanGame();
                        _menu.GenerateMenu("package");
                        Destroy(gameObject);
                    }
                }
                else if (GameInfo.playLevel == 60)
                {
                    if (GameInfo.openPack4)
                    {
                        GameInfo.playLevel++;
                        StartCoroutine(ReadyTiming());
                    }
                    else
                    {
                        GameInfo.gameState = GameInfo.GameStates.menu;
                        _game.CleanGame();
                        _menu.GenerateMenu("package");
                        Destroy(gameObject);
                    }
                }
                else if (GameInfo.playLevel < 80)
                {
                    GameInfo.playLevel++;
                    StartCoroutine(ReadyTiming());
                }
                else
                {
                    // Reached for playLevel 80 or above when it is not lastLevel. This path leaves
                    // gameState unchanged, unlike the other menu paths.
                    _game.CleanGame();
                    _menu.GenerateMenu("package");
                    Destroy(gameObject);
                }
                break;
        }
    }

    IEnumerator ReadyTiming()
    {
        // Called after playLevel is incremented, so this checks the slot Start filled. If it is
        // still null, the coroutine waits 0.1 seconds once and then continues whether or not the
        // slot has been filled.
        if (_game.level[GameInfo.playLevel - 1] == null)
        { yield return new WaitForSeconds(0.1f); }
        _game.CleanGame();
        _game.Ready();
        Destroy(gameObject);
    }
}
