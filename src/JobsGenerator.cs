/*
 * Runs a single timed job at a time and keeps a persistent rating that goes up when a job is
 * completed and down when a job times out. Awake turns the child transforms into spawn points and
 * loads the rating. Update counts down the active job, applies the penalty on timeout, and starts
 * a new job once the idle timer passes the interval. A rewarded ad can halve a negative rating.
 */
using UnityEngine;
using UnityEngine.UI;

public class JobsGenerator : MonoBehaviour
{
  public static JobsGenerator inst = null;
  void Awake()
  {
    inst = this;
    
    // Child positions are copied first and the children destroyed afterwards, because destroying
    // them is only needed to keep their positions.
    points = new Vector3[this.transform.childCount];
    Transform[] trs = new Transform[this.transform.childCount];
    for(int i = 0; i < this.transform.childCount;i++)
    {
      points[i] = this.transform.GetChild(i).position;
      trs[i] = this.transform.GetChild(i);
    }
    for(int i = 0; i < trs.Length;i++)
      Destroy(trs[i].gameObject);

    // A missing key reads as 0, so a new player starts at rating 0.
    SetRating( PlayerPrefs.GetInt("SuperManRating") ); 
  }

  void SetRating(int i)
  {
    rating = i;
    PlayerPrefs.SetInt("SuperManRating",rating);
    if( this.ratingText == null )
      return;
    this.ratingText.text = string.Empty + rating;

    // Zero counts as a good rating. Only negative values show the bad sprite in red.
    if( rating < 0 )
    {
      imageRat.sprite = badRat;
      this.ratingText.color = new Color(1,0,0,1);

    }
    else
    {
      imageRat.sprite = goodRat;
      this.ratingText.color = new Color(0,1,0,1);
    }
  }

  public void Complete()
  {
    curJob = null;
    this.messageDestrEnems.gameObject.SetActive(false);

    SetRating(
      rating + 1
      );
  }

  private Vector3[] points;
  public Transform messageDestrEnems;

  public Transform messageRatingProblem;

  public Image progress;
  public Text ratingText;

  Transform curJob;
  public Transform[] prefs;
  public static int rating;

  public Image imageRat;
  public Sprite goodRat;
  public Sprite badRat;

  float interval = 50;
  /// <summary>
  /// The timer starts above the interval, so the first job spawns on the first Update.
  /// </summary>
  float timer = 95;

  float timeForJob = 200;
  float timeForJobCur = 200;
  void Update()
  {
    if( this.curJob != null )
    {
      this.timeForJobCur -= Time.deltaTime;
      this.progress.fillAmount = this.timeForJobCur / this.timeForJob;

    }
    if( this.timeForJobCur < 0 && this.curJob != null )
    {
      Destroy(this.curJob.gameObject);
      this.messageDestrEnems.gameObject.SetActive(false);

      SetRating(
        rating - 1
        );
    }

    // The idle timer only advances while no job is active. After a job ends, it takes another 50
    // seconds before the next one starts.
    if( timer > interval )
      timer = 0;
    else
    {
      if( this.curJob == null )
        timer += Time.deltaTime;

      return;
    }
    timeForJobCur = this.timeForJob;

    // Range(0,2) yields 0 or 1 with equal odds. The swap keeps them equal: 0 spawns an enemy job
    // at a random spawn point, and 1 spawns a car job.
    int indjob = Random.Range(0,2);

    if( indjob == 0 )
      indjob = 1;
    else
      indjob = 0;

    if( indjob == 0 )
    {
      this.messageDestrEnems.GetComponent<Text>().text = "Destroy Enemie";
      this.curJob = Instantiate(prefs[indjob], points[Random.Range(0,points.Length)], new Quaternion(0,0,0,0) );
    }
    if( indjob == 1 )
    {
      this.messageDestrEnems.GetComponent<Text>().text = "Stop The Car!";

      // The car spawns on a random waypoint, faces the first entry of its list_otm, and starts
      // moving forward at 10 units per second.
      CarWayPoint[] ways = GameObject.FindObjectsOfType<CarWayPoint>();

      CarWayPoint tempWay = ways[Random.Range(0,ways.Length)];

      this.curJob = Instantiate(prefs[indjob], tempWay.transform.position, new Quaternion(0,0,0,0) );

      curJob.LookAt( tempWay.list_otm[0].transform.position );

      curJob.GetComponent<Rigidbody>().velocity = curJob.forward * 10;

    }
    this.messageDestrEnems.gameObject.SetActive(true);


    this.progress.fillAmount = this.timeForJobCur / this.timeForJob;
  }

  public void PromoLook()
  {
    if (AdsManager.Instance != null)
    {
      AdsManager.Instance.ShowRewardedVideo(new AdsManager.RewardedVideoDelegate(PromoLookCompleted));
    }
  }

  void PromoLookCompleted()
  {

    if (rating < 0)
    {
      // The int cast truncates toward zero. For example, -5 becomes -2.5 and then -2.
      SetRating( (int)(rating / 2f) );
    }
	MediatorUnityAnalytics.ShowRewardedVideo ();
    this.messageRatingProblem.gameObject.SetActive(false);
    // Restores normal time, which is assumed to have been paused while the rating problem message
    // was shown.
    Time.timeScale = 1;
  }

  public void ClearPlayerPrefs()
  {
    // Wipes every saved key, including the rating, then reloads scene 0.
    PlayerPrefs.DeleteAll();
    UnityEngine.SceneManagement.SceneManager.LoadScene(0);
  }
}
