/*
 * Drives a button that swaps the player between a base and an upgraded character once the suit has
 * been obtained, with the suit flag saved in PlayerPrefs. Clicking toggles the character ID, and
 * OnCharacterChange, subscribed to the change event, replaces the player object at the same
 * position and yaw. Health and stamina are carried over through SetParams a short moment later.
 * The button stays hidden until a player is found and the suit is owned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class SwitchCharacterBtn : MonoBehaviour
{
    public Image imageMain;
    public Image imageRight;

    public Sprite robot;
    public Sprite spider;
	// Use this for initialization
  void Start ()
  {
		// Only whether the key exists matters, not its stored value.
		hasNextPerson = PlayerPrefs.HasKey("111hasNextPerson");
    GetComponent<Button>().onClick.AddListener( OnClick );
		MainCharacter.StaticParams.onCharChanged += OnCharacterChange;
    if( this._player == null )
      this._player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>();
    OnCharacterChange();
  }

  void OnDestroy()
  {
    MainCharacter.StaticParams.onCharChanged -= OnCharacterChange;
  }

  bool _isEnable = true;
  bool firstStart = true;
  bool IsEnable{
    get{
      return this._isEnable;
    }
    set{
      // firstStart forces the first assignment to apply even when the value is unchanged, so the
      // button images start out in the correct state.
      if( this._isEnable != value || firstStart ){
        this._isEnable = value;
        if( GetComponent<Image>().enabled != this._isEnable || firstStart  ){
          firstStart = false;
          GetComponent<Image>().enabled = this._isEnable;
          transform.GetChild(0).GetComponent<Image>().enabled = this._isEnable;
          GetComponent<Button>().enabled = this._isEnable;
        }
        
      }
    }
  }
  bool hasNextPerson;
  // Update is called once per frame
  void Update ()
  {
    if( this._player == null )
      this._player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>();
    else{
      // The button is shown exactly when the suit has been obtained.
      IsEnable = hasNextPerson;
    }
  }

  public string upgrateString = "ROBOT";

  public void SetRobot(){
    imageMain.overrideSprite = robot;
    imageRight.overrideSprite = spider;
  }

  public void SetSpider(){
    imageMain.overrideSprite = spider;
    imageRight.overrideSprite = robot;
  }

	public void GetSuit(){
		hasNextPerson = true;
		PlayerPrefs.SetInt ("111hasNextPerson", 1);
		PlayerPrefs.Save ();
	}

  [SerializeField] Transform _baseCharacter;
  [SerializeField] Transform _upgradedCharacter;


  PlayerState _player;
  void OnClick()
  {
    int id;

    // Only ID 0 maps to 1. Any other ID maps back to 0.
    if( MainCharacter.StaticParams.GetCharID() == 0 )
      id = 1;
    else
      id = 0;

    MainCharacter.StaticParams.SetCharID( id );
  }
  float health;
  float stamina;

  void OnCharacterChange()
  {
		// Without a player or an owned suit, no swap happens.
		if( this._player == null || MainCharacter.StaticParams.GetCharID() == -1 || hasNextPerson == false )
      return;

    Vector3 pos = this._player.transform.position;

    float angle = this._player.transform.eulerAngles.y;
    health = this._player.GetComponent<CharLife>().CurrentHealth;
    stamina = this._player.GetComponent<GTAThirdPersonCharacter>().staminaParam;
    // The old player is destroyed after its position, yaw, health and stamina have been captured.
    Object.Destroy( this._player.gameObject );

    if( MainCharacter.StaticParams.GetCharID() == -1 )
    {

      Object.Instantiate( this._upgradedCharacter, pos, Quaternion.Euler( 0, angle, 0 ));
      PlayerPrefs.DeleteKey(upgrateString);PlayerPrefs.Save();
      SetSpider();
    }
    else
      if ( MainCharacter.StaticParams.GetCharID() == 1 ) {
      
      Object.Instantiate(this._upgradedCharacter, pos, Quaternion.Euler(0, angle, 0));
      PlayerPrefs.DeleteKey(upgrateString);PlayerPrefs.Save();
      SetSpider();
      
    } else {
      Object.Instantiate( this._baseCharacter, pos, Quaternion.Euler( 0, angle, 0 ));
      // The saved key is set for the base character and deleted for the upgraded one. Its sprites
      // show the alternative character.
      PlayerPrefs.SetInt( upgrateString, 1 );
      PlayerPrefs.Save();
      SetRobot();
    }
    // The delay lets the destroyed player leave the scene, so the tag lookup in SetParams finds
    // the new character.
    this.Invoke("SetParams",0.1f);
  }
  void SetParams(){
    
    // The old reference reads as null after destruction, so this fetches the newly spawned player.
    if( this._player == null )
      this._player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>();
    this._player.GetComponent<CharLife>().currentHealth = health;
    this._player.GetComponent<GTAThirdPersonCharacter>().staminaParam = stamina;
  }
}
