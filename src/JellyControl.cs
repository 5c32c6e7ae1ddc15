/*
 * Merges pairs of jelly blobs until one remains, then reports the level complete. Merge resolves
 * the two blobs' jelly indices and size tier into fields. MergeTiming then draws the blobs
 * together and sets combine. Update then destroys the lower-index jelly and flags makeBigger, and
 * BiggerTiming grows, moves or replaces the survivor according to the level type. Every stage
 * reads the shared idx1, idx2 and bigCnt fields set by Merge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JellyControl : MonoBehaviour
{
  /// <summary>
  /// Expected scale of each size tier, matched within ±0.1 in Merge; Merge overwrites these for
  /// levels that start with 3 or 4 jellies, and the new values persist.
  /// </summary>
  private float[] _scale = new float[4]
  {
    1.8f,
    2.2f,
    2.6f,
    3f
  };
  public JellyControl.LevelType _type;
  public GameObject[] jelly;
  public GameObject[] jellyFace;
  public GameObject[] jellyBig;
  public GameObject[] chain;
  public GameObject[] etc;
  private GameObject big;
  private bool combine;
  /// <summary>
  /// With a count of 1, Update finishes a merge on the first frame after combine is set, so the
  /// lerp toward the midpoint runs only once.
  /// </summary>
  private int frameWishCnt = 1;
  private int mergeSpeed = 30;
  private GameObject contactVertext;
  private GameEngine _game;
  private AudioControl _audio;
  private int completeCount;
  private Vector3 biggerSize;
  private bool makeBigger;
  private int idx1;
  private int idx2;
  private int frameCnt;
  private int bigCnt;
  private int bigStep;
  private int jellySize;
  private Transform myTransform;
  private Vector3 wantedPosition = Vector3.zero;

  private void Start()
  {
    // completeCount counts the jellies still separate; jellySize keeps the starting count for
    // choosing the scale table.
    this.completeCount = this.jelly.Length;
    GameObject gameObject = GameObject.Find("_GameEngine");
    this._game = gameObject.GetComponent<GameEngine>();
    this._audio = gameObject.GetComponent<AudioControl>();
    this.jellySize = this.completeCount;
    GameInfo.canCombine = true;
    // Only Pully levels get the opening impulses: the first two jellies are pushed right and
    // etc[2] is pushed left.
    if (this._type != JellyControl.LevelType.Pully)
      return;
    this.jelly[0].rigidbody.AddForce(Vector3.right * 100f, ForceMode.Impulse);
    this.jelly[1].rigidbody.AddForce(Vector3.right * 100f, ForceMode.Impulse);
    this.etc[2].rigidbody.AddForce(Vector3.left * 100f, ForceMode.Impulse);
  }

  private void Update()
  {
    if (this.combine)
    {
      this.wantedPosition = (this.jelly[this.idx1].transform.position + this.jelly[this.idx2].transform.position) / 2f;
      this.jelly[this.idx1].transform.position = Vector3.Lerp(this.jelly[this.idx1].transform.position, this.wantedPosition, Time.deltaTime * this.mergeSpeed);
      this.jelly[this.idx2].transform.position = Vector3.Lerp(this.jelly[this.idx2].transform.position, this.wantedPosition, Time.deltaTime * this.mergeSpeed);
      ++this.frameCnt;
      if (this.frameCnt == this.frameWishCnt)
      {
        this.combine = false;
        this.frameCnt = 0;
        // The lower-index jelly is destroyed and the higher-index one survives as the merged body.
        Object.Destroy(this.jelly[this.idx1]);
        this.makeBigger = true;
        --this.completeCount;
        // idx + 18 gives each jelly's layer, matching the 18-based jelly layers in
        // IgnoreCollision; collisions between the pair are turned back on.
        Physics.IgnoreLayerCollision(this.idx1 + 18, this.idx2 + 18, false);
      }
    }
    if (!this.makeBigger)
      return;
    this.makeBigger = false;
    this.StartCoroutine(this.BiggerTiming());
  }

  private IEnumerator BiggerTiming()
  {
    // Clip 3 marks the final merge and clip 0 marks every other merge.
    if (this.completeCount == 1)
      this._audio.PlayJelly(3);
    else
      this._audio.PlayJelly(0);
    // Non-Pully jellies grow by 0.1 in scale per frame for four frames; Pully starts the counter
    // at 4 and skips the growth.
    int growStep = this._type == JellyControl.LevelType.Pully ? 4 : 0;
    while (growStep < 4)
    {
      this.jelly[this.idx2].transform.localScale += Vector3.one * 0.1f;
      ++growStep;
      yield return true;
    }
    GameObject merged = this.jelly[this.idx2];
    // The layer of child 5, the name and the position are saved because the object may be
    // destroyed below.
    int savedLayer = merged.transform.GetChild(5).gameObject.layer;
    string savedName = merged.name;
    Vector3 savedPosition = merged.transform.position;
    if (this._type == JellyControl.LevelType.Chain2 || this._type == JellyControl.LevelType.Balloon)
    {
      merged.transform.localPosition += Vector3.up;
      merged.transform.localScale = new Vector3(3f, 3f, 3f);
    }
    else if (this._type == JellyControl.LevelType.Pully)
    {
      JellySubControl mergedSub = merged.GetComponent<JellySubControl>();
      // Pully levels move the pulley and rope end points to the merged jelly's dummy 12, fix that
      // dummy to the jelly, and tie the jelly to chain[0] with a spring.
      this.etc[0].GetComponent<PulleyControl>()._points[4] = mergedSub.dummy[12].transform;
      this.etc[1].GetComponent<RopeControl>()._points[1] = mergedSub.dummy[12].transform;
      SpringJoint springJoint = merged.GetComponent<SpringJoint>();
      springJoint.connectedBody = this.chain[0].rigidbody;
      springJoint.spring = 100f;
      springJoint.damper = 10f;
      springJoint.maxDistance = 0.1f;
      merged.AddComponent<FixedJoint>().connectedBody = mergedSub.dummy[12].rigidbody;
      merged.transform.localScale = Vector3.one * 3f;
    }
    else
    {
      // Other types swap the grown jelly for the jellyBig prefab at index bigCnt, keeping its
      // name, position and layer so that later Merge calls resolve it to the same slot.
      Object.Destroy(merged);
      this.big = Object.Instantiate(this.jellyBig[this.bigCnt]) as GameObject;
      this.big.transform.parent = this.transform;
      this.big.transform.position = savedPosition;
      this.big.name = savedName;
      this.jelly[this.idx2] = this.big;
      JellySubControl bigSub = this.big.GetComponent<JellySubControl>();
      this.jellyFace[this.idx2] = bigSub.face;
      this.big.layer = savedLayer;
      for (int index = 0; index < 16; ++index)
      {
        GameObject dummy = bigSub.dummy[index];
        // Dummies are renamed Dummy_<layer - 18>_<1..16>; Merge reads the middle part back as the
        // jelly index, so layer 20 gives Dummy_2_1 to Dummy_2_16.
        dummy.name = "Dummy_" + (savedLayer - 18).ToString() + "_" + (index + 1).ToString();
        dummy.layer = savedLayer;
        if (index % 2 == 0)
          dummy.transform.GetChild(0).gameObject.layer = savedLayer;
      }
    }
    // When one jelly remains, the level is reported complete and its face smiles 0.7 s later.
    if (this.completeCount == 1)
    {
      this._game.Completed();
      this.StartCoroutine(this.SmileTiming(this.jellyFace[this.idx2]));
    }
    // canCombine becomes true again only after the whole grow-or-replace sequence has run.
    GameInfo.canCombine = true;
  }

  private IEnumerator CheckMoving()
  {
    yield return new WaitForSeconds(1f);
    bool checking = true;
    List<int> remaining = new List<int>();
    Vector3 lastPosition1 = Vector3.zero;
    Vector3 lastPosition2 = Vector3.zero;
    while (checking)
    {
      remaining.Clear();
      for (int index = 0; index < this.jelly.Length; ++index)
      {
        if (this.jelly[index] != null)
          remaining.Add(index);
      }
      if (remaining.Count == 2)
      {
        Transform first = this.jelly[remaining[0]].transform;
        Transform second = this.jelly[remaining[1]].transform;
        if (Vector3.Distance(first.localPosition, lastPosition1) < 0.1 && Vector3.Distance(second.localPosition, lastPosition2) < 0.1)
        {
          checking = false;
          GameObject.Find("_GameEngine").GetComponent<GameEngine>().LevelFailed(0);
        }
        lastPosition1 = first.localPosition;
        lastPosition2 = second.localPosition;
        yield return new WaitForSeconds(0.1f);
      }
      else
      {
        checking = false;
        GameObject.Find("_GameEngine").GetComponent<GameEngine>().LevelFailed(0);
      }
    }
  }

  private IEnumerator SmileTiming(GameObject obj)
  {
    yield return new WaitForSeconds(0.7f);
    this.jellyFace[this.idx2].GetComponent<JellyFace>().SmileControl();
  }

  private IEnumerator MassTiming()
  {
    if (this.bigStep >= 0 && this.bigStep <= 2)
    {
      this.jelly[this.idx2].transform.position += new Vector3(0f, 2f, 0f);
      yield return new WaitForSeconds(0.5f);
    }
    ++this.bigStep;
  }

  public void Merge(GameObject blob1, GameObject blob2)
  {
    // The second '_' part of each name is parsed as the jelly index, so names must look like
    // Dummy_2_5; the pair is then ordered so that idx1 < idx2.
    string[] nameParts1 = blob1.name.Split('_');
    this.idx1 = int.Parse(nameParts1[1]);
    string[] nameParts2 = blob2.name.Split('_');
    this.idx2 = int.Parse(nameParts2[1]);
    if (this.idx1 > this.idx2)
    {
      int temp = this.idx2;
      this.idx2 = this.idx1;
      this.idx1 = temp;
    }
    float x1 = this.jelly[this.idx1].transform.localScale.x;
    float x2 = this.jelly[this.idx2].transform.localScale.x;
    if (this.jellySize == 3)
    {
      this._scale[0] = 1.65f;
      this._scale[1] = 2.05f;
      this._scale[2] = 2.45f;
      this._scale[3] = 2.85f;
    }
    else if (this.jellySize == 4)
    {
      this._scale[0] = 1.5f;
      this._scale[1] = 1.9f;
      this._scale[2] = 2.3f;
      this._scale[3] = 2.7f;
    }
    // bigCnt picks the jellyBig prefab from the two sizes. For example, with 4 jellies, scales 1.5
    // and 1.9 match tiers 0 and 1 and give bigCnt 1. A pair that matches no listed combination
    // leaves bigCnt unchanged.
    if (x1 > this._scale[0] - 0.1f && x1 < this._scale[0] + 0.1f)
    {
      if (x2 > this._scale[0] - 0.1f && x2 < this._scale[0] + 0.1f)
        this.bigCnt = 0;
      else if (x2 > this._scale[1] - 0.1f && x2 < this._scale[1] + 0.1f)
        this.bigCnt = 1;
      else if (x2 > this._scale[2] - 0.1f && x2 < this._scale[2] + 0.1f)
        this.bigCnt = 2;
    }
    else if (x1 > this._scale[1] - 0.1f && x1 < this._scale[1] + 0.1f)
    {
      if (x2 > this._scale[0] - 0.1f && x2 < this._scale[0] + 0.1f)
        this.bigCnt = 1;
      else if (x2 > this._scale[1] - 0.1f && x2 < this._scale[1] + 0.1f)
        this.bigCnt = 2;
    }
    else if (x1 > this._scale[2] - 0.1f && x1 < this._scale[2] + 0.1f)
      this.bigCnt = 2;
    this.StartCoroutine(this.MergeTiming(blob1, blob2));
  }

  private IEnumerator MergeTiming(GameObject blob1, GameObject blob2)
  {
    yield return true;
    Vector3 middle = (blob1.transform.position + blob2.transform.position) / 2f;
    Vector3 target1 = (middle + blob1.transform.position) / 2f;
    Vector3 target2 = (middle + blob2.transform.position) / 2f;
    // Pairs whose parents are under 8 apart only wait three more frames. Farther pairs are pulled
    // in: each step moves a blob halfway toward a fixed point a quarter of the way to the other
    // blob, and this stops within 2 units or after 6 steps.
    if (Vector3.Distance(blob1.transform.parent.localPosition, blob2.transform.parent.localPosition) < 8f)
    {
      yield return true;
      yield return true;
      yield return true;
    }
    else
    {
      bool moving = true;
      int steps = 0;
      while (moving)
      {
        blob1.transform.position = (target1 + blob1.transform.position) / 2f;
        blob2.transform.position = (target2 + blob2.transform.position) / 2f;
        ++steps;
        if (Vector3.Distance(blob1.transform.position, blob2.transform.position) < 2f || steps > 5)
          moving = false;
        yield return true;
      }
    }
    // Setting combine hands the pair over to Update, which finishes the merge.
    this.combine = true;
  }

  public void Embrassing()
  {
    // Calls EmbrassingFace on each entry of jellyFace that is not null.
    for (int index = 0; index < this.jelly.Length; ++index)
    {
      if (this.jellyFace[index] != null)
        this.jellyFace[index].GetComponent<JellyFace>().EmbrassingFace();
    }
  }

  public enum LevelType
  {
    Normal,
    Chain1,
    Chain2,
    Chain3,
    Pully,
    AirCart,
    Balloon,
  }
}
