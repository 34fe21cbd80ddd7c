/*
 * Moves the player's ball each physics step. A press adds an upward impulse and brightens a glow
 * sprite, holding adds a smaller upward force every step, and release fades the glow. Once the
 * game has started, the ball slides right until x passes 0 and is then pinned there while the
 * background scrolls. State is shared through static fields: BgScroller reads the background speed
 * and the pause and moving flags, and CollisionController requests sprite swaps through
 * changeColorFlg. Pausing freezes every DOTween tween until a countdown in Update releases them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class BallController : MonoBehaviour {

    private  Rigidbody2D rid;
    /// <summary>
    /// Called from FixedUpdate, so it is scaled by the fixed step: at 0.02 s a press adds 2000 ×
    /// 0.02 = 40 units of upward force.
    /// </summary>
    private float jumpSpeed  = 2000f;
    /// <summary>
    /// Applied on every step of a hold, which gives 600 × 0.02 = 12 units per step at a 0.02 s
    /// step.
    /// </summary>
    private float holdJumpSpeed = 600f;
    private bool isTouchHold = false;
    private bool isTouchDown = false;
    private bool isTouchUp = false;
    private bool isInputRead = false;
    public float minY;      // boudary Min y
    public float maxY;      // boudary Max y
    /// <summary>
    /// Loaded from PlayerPrefs at Start; the result screen shows this loaded value, not a best
    /// updated during the run.
    /// </summary>
    private int bestScore;
    public Text result_best_text;
    public Text result_current_text;
    public GameObject         ballObject;
    public GameObject         scaleObject;
    public Text               scoreText;
    public Text               bestScoreText;
    /// <summary>
    /// Static and rewritten on each started step: true once the ball is centred in a live run,
    /// false when it is off-centre or the run has ended. A pause leaves it unchanged, so BgScroller
    /// also checks the pause flag.
    /// </summary>
    public static bool        bgMoving;
    public static Animator    _animator;
    private Transform         ballTransform;
    private bool              isStartAnimation = false;
    public static bool        isChangeColor;
    /// <summary>
    /// changeLightColor indexes this list by orb colour: 0 blue, 1 pink, 2 yellow, 3 red, 4 orange,
    /// 5 green. It needs at least six entries, and lightScaleSprites uses the same order.
    /// </summary>
    public List<Sprite>       lightSprites;
    public List<Sprite>       lightScaleSprites;

    public GameObject intensObject;


    private SpriteRenderer mRenderer;

    public Text pauseTimerText;
    public GameObject pauseTimerObj;
    public GameObject pauseButtonObj;
    public GameObject pauseImage;

    private bool audioFlg  = true;

    public static bool isPaused = false;
    /// <summary>
    /// The resume countdown starts at 4 and ends at 1 or below, so it runs for about three seconds.
    /// </summary>
    private float pauseTimeLeft = 4;
    private bool isPauseTimer = false;

    private float timerSpeed = 1.0f;
    private Tween dTween;
    private Tween startTween;

    private int touchCount = 0;
    private bool isInCenter = false;

    /// <summary>
    /// Starts at 0.1, but speedUpWisp raises it to 2.5 from the first started step, before the ball
    /// is centred.
    /// </summary>
    private float ballSpeed = 0.1f;

    /*background speedup fields*/
    public static float bgSpeedDuration;
    public static float ambientSpeed = 0.8f;
    public static float bgNewSpeed = 3;
    /// <summary>
    /// The first physics step replaces this with 1 or bgNewSpeed.
    /// </summary>
    public static float bgCurrentSpeed = 2.5f;
    private float resumeDuration = 4f;


    /// <summary>
    /// Start runs before the first physics step, so rid and mRenderer are ready before FixedUpdate
    /// applies forces or fades. The 0.1 s fade to alpha 0 hides the glow at launch.
    /// </summary>
    void Start () {
        initVar();
	    initScore();
        initBallPosition();
        GameCenterManager.init();

        mRenderer = intensObject.GetComponent<SpriteRenderer>();

        mRenderer.material.DOFade(0f,0.1f);

    }

    void Update () {
        readInput();
        isInputRead = false;
        // The resume countdown uses frame time from Update, not physics steps.
        if(isPauseTimer)
            pauseTimer();
    }

   


    /// <summary>
    /// Each press and release is applied once, by the first physics step that follows it.
    /// </summary>
    void FixedUpdate () {
        if(ballObject != null)
            {

                readInput();
                if(isTouchDown)
                {
                    isTouchDown = false;
                    moveBallUp();
                    incIntensity();
                    // Set before the hold block below, so the press step also gets the hold force:
                    // 40 + 12 units at a 0.02 s step.
                    isTouchHold = true;
                    speedUpBackground();

                }

                // If a press and a release arrive in the same read, both blocks run, the hold is
                // cleared again, and the ball gets only the 40-unit impulse.
                if(isTouchUp)
                {
                    isTouchUp = false;
                    isTouchHold = false;
                    decIntensity();
                }
               

                if(HUDContoller.isGameStarted())
                {
                    
                    // After centring, x is snapped to 0 on each step and the background runs.
                    // While the ball is off-centre or after termination, the background stops.
                    if(isInCenter&& !CollisionController.isGameTerminated())
                    {
                        limitMovement();
                        if(!isPaused)
                             bgMoving = true;

                    }
                    else
                        {
                            bgMoving = false;
                        }
                    
                    moveWispX();
                    speedUpWisp();
                    updateScore();
               }
               
                if(isChangeColor)
                    {
                        changeLightColor();
                        isChangeColor = false;
                    }


                if(isTouchHold)
                {
                    holdMoveBallUp();
                    
                }

              // These run on every step, started or not, so the body stays kinematic before the
              // start and a burst keeps counting down.
              gameGravityControl();
              bgSpeedupProcess();

            }

       



        
    }

    /// <summary>
    /// Takes a frame's press and release once: in its first physics step or, in a frame with none,
    /// in Update, kept for the next step.
    /// </summary>
    void readInput()
    {
        if(!isInputRead)
            {
                isInputRead = true;
                if(Input.GetMouseButtonDown(0))
                    isTouchDown = true;
                if(Input.GetMouseButtonUp(0))
                    isTouchUp = true;
            }
    }

    void initVar()
    {
        audioFlg = true;
        touchCount = 0;
        rid = ballObject.GetComponent<Rigidbody2D>();
    }

   

    /// <summary>
    /// Shows the remaining time rounded by F0. Values above 3.5 would round to "4", so they show
    /// "3". For example, 2.4 shows "2" and 1.2 shows "1". At 1 or below it resets to 4, clears
    /// isPaused, shows the pause button again and toggles every tween back, undoing the toggle in
    /// pauseGame.
    /// </summary>
    private void pauseTimer()
    {
        
        if(pauseTimeLeft <=1)
            {
                
                pauseTimerObj.SetActive(false);
                isPauseTimer = false;
                pauseTimeLeft = 4;
                isPaused   = false;
                pauseButtonObj.SetActive(true);
                DOTween.TogglePauseAll();
            }
            else
                {
                    pauseTimeLeft -=  timerSpeed *  Time.deltaTime;
                    pauseButtonObj.SetActive(false);
                    pauseTimerText.text = pauseTimeLeft.ToString("F0");
                    if(pauseTimeLeft >  3.5f)
                        pauseTimerText.text = "3";
                    else
                        pauseTimerText.text = pauseTimeLeft.ToString("F0");
                }
        
    
    }

    /// <summary>
    /// Each press starts a new one-second tween of the glow alpha toward 1 from its current value;
    /// decIntensity does the same toward 0.
    /// </summary>
    void incIntensity()
    {

        var tween =  mRenderer.material.DOFade(1f,1f);
        if(tween.IsPlaying())
            {
                tween.Restart();
            }

    }

    void decIntensity()
    {
        var tween =   mRenderer.material.DOFade(0f,1f);
        if(tween.IsPlaying())
            {
                tween.Restart();
            }
    }

    private void initBallPosition()
    {
        // Starts left of centre; moveWispX slides the ball right from here.
        ballObject.transform.position = new Vector3(-1.65f,2.63f,0);
    }

    void moveBallUp()
    {

        rid.AddForce(Vector2.up * jumpSpeed * Time.deltaTime);
    
    }

    void holdMoveBallUp()
    {
        if(ballObject != null)
            {
                rid.AddForce(Vector2.up * holdJumpSpeed * Time.deltaTime);
            }
        
    }

    /// <summary>
    /// Any nonzero x snaps to 0, and assigning a Vector2 also sets z to 0.
    /// </summary>
    void limitMovement()
    { 
        if(ballObject != null)
            {
                if(ballObject.transform.position.x > 0 || ballObject.transform.position.x < 0)
                      ballObject.transform.position = new Vector2(0,ballObject.transform.position.y);
            }

    }

    /// <summary>
    /// Static, so CollisionController.scaleUp can request a swap without a reference to this
    /// object; the swap happens on the next physics step.
    /// </summary>
    public static void  changeColorFlg(bool b)
    {
        isChangeColor = b;
    }

    private void updateScore()
    {
        var currentScore = CollisionController.getCurrentScore();
        scoreText.text =  currentScore.ToString();
        result_best_text.text = "Best " + bestScore.ToString() ;
        result_current_text.text = currentScore.ToString();
    }


    void initWidgets()
    {
        scoreText.text = "0";
    }


    /// <summary>
    /// Uses the tag of the last thing the ball touched. Tags outside the six coloured orbs, such as
    /// plain enemy or wall, leave the sprites unchanged.
    /// </summary>
    void changeLightColor()
    {
       
        var tag = CollisionController.getCollisionTag();

        if(tag == "enemy_blue")
            {
                changeSpriteTexture(ballObject,lightSprites[0]);
                changeSpriteTexture(scaleObject,lightScaleSprites[0]);
            }

        else if(tag == "enemy_pink")
            {
                changeSpriteTexture(ballObject,lightSprites[1]);
                changeSpriteTexture(scaleObject,lightScaleSprites[1]);
            }
        else if(tag == "enemy_yellow")
            {
                changeSpriteTexture(ballObject,lightSprites[2]);
                changeSpriteTexture(scaleObject,lightScaleSprites[2]);
            }
        else if(tag == "enemy_red")
            {
                changeSpriteTexture(ballObject,lightSprites[3]);
                changeSpriteTexture(scaleObject,lightScaleSprites[3]);
            }
        else if(tag == "enemy_orange")
            {
                changeSpriteTexture(ballObject,lightSprites[4]);
                changeSpriteTexture(scaleObject,lightScaleSprites[4]);
            }
        else if(tag == "enemy_green")
            {
                changeSpriteTexture(ballObject,lightSprites[5]);
                changeSpriteTexture(scaleObject,lightScaleSprites[5]);
            }

    }

    /// <summary>
    /// A kinematic body is not moved by gravity or AddForce; gameGravityControl switches this on
    /// every step.
    /// </summary>
    public void disableGravity()
    {
        rid.isKinematic = true;
    }

    public void enableGravity()
    {
        rid.isKinematic = false;
    }


    void changeSpriteTexture(GameObject light,Sprite sprite)
    {
        light.GetComponent<SpriteRenderer>().sprite = sprite;
    }


    /// <summary>
    /// A new tap resets the burst to 1.5 s rather than adding to it.
    /// </summary>
    void speedUpBackground()
    {

        bgSpeedDuration = 1.5f;
    }

    /// <summary>
    /// While x ≤ 0 the ball moves right at ballSpeed per second, and the first step that finds x
    /// &gt; 0 marks it centred. From -1.65 at 2.5 units per second with 0.02 s steps, that is 0.05
    /// per step, about 33 steps.
    /// </summary>
    void moveWispX()
    {
        if(!isPaused)
            {
                if(ballObject.transform.position.x <= 0)
                {
                    ballObject.transform.Translate(Vector3.right * Time.deltaTime * ballSpeed);
                }
                else
                    {
                        isInCenter = true;
                    }
            }
        
    }

    void speedUpWisp()
    {
        if(!isInCenter)
            {
                ballSpeed = 2.5f;
            }
    }

    /// <summary>
    /// At 0.02 s steps a 1.5 s burst lasts 75 steps at bgNewSpeed, then speed falls to 1. The
    /// countdown can end slightly below zero, which still counts as expired.
    /// </summary>
    void bgSpeedupProcess()
    {
        if(bgSpeedDuration <= 0)
            {
                bgCurrentSpeed = 1;
            }
        else
            {
                bgSpeedDuration -= Time.deltaTime;
                bgCurrentSpeed = bgNewSpeed;
            }
    }

    void initScore()
    {
        bestScore = PlayerPrefs.GetInt("best_score",0);
        bestScoreText.text = "Best " + bestScore;
        scoreText.text = string.Empty;
    }

    public static float getBgSpeed()
    {
        return bgCurrentSpeed;
    }
    public static float getAmbientSpeed()
    {
        return ambientSpeed;
    }

    public static bool getPauseStat()
    {
        return isPaused;
    }


    /// <summary>
    /// One button both pauses and resumes. The first press toggles all tweens off and shows the
    /// pause image. A press while paused starts the countdown, and isPaused stays true until
    /// pauseTimer finishes.
    /// </summary>
    public void pauseGame()
    {

        AudioController.playButtonSE();

        dTween = CollisionController.getDownTween();

        if(!isPaused)
            {

                DOTween.TogglePauseAll();
                isPaused = true;
                pauseImage.SetActive(true);
                pauseTimerObj.SetActive(false);

                
            }


        else
            {
                isPauseTimer = true;
                pauseImage.SetActive(false);
                pauseTimerObj.SetActive(true);
            }
    }

    /// <summary>
    /// After 0.1 s, pauses the shrink tween fetched in pauseGame if it is running;
    /// resumeDownAnimation reverses this after resumeDuration.
    /// </summary>
    IEnumerator pauseDownAnimation()
    {
        yield return new WaitForSeconds(0.1f);
        if(dTween != null)
            {
                if(dTween.IsPlaying())
                    dTween.TogglePause();

            }


    }

    IEnumerator resumeDownAnimation()
    {

        yield return new WaitForSeconds(resumeDuration);
        if(dTween != null)
            {
                if(!dTween.IsPlaying())
                    dTween.TogglePause();

            }


    }

    IEnumerator ballStartAnimation()
    {
        yield return new WaitForSeconds(0.1f);
        if(!isPaused)
        startTween =  ballObject.transform.DOMove(new Vector3(0,0,0),12f);
    }

    IEnumerator pauseBallStartAnim()
    {
        yield return new WaitForSeconds(0.1f);
        startTween.TogglePause();
    }

      IEnumerator resumeBallStartAnim()
    {
        yield return new WaitForSeconds(0.1f);
        startTween.TogglePause();
    }


    /// <summary>
    /// Only clears the flag; tweens paused by pauseGame stay paused, unlike the countdown path in
    /// pauseTimer.
    /// </summary>
    public void resumeGame()
    {

        if(isPaused)
            {
                
                isPaused = false;


            }

    }

    public void gameGravityControl()
    {
         // The countdown term keeps the body kinematic until pauseTimeLeft reaches 1, the same
         // point at which pauseTimer clears isPaused.
         if(isPaused || CollisionController.isGameTerminated() || !HUDContoller.isGameStarted()|| (isPauseTimer && pauseTimeLeft > 1 ))
                {
                   disableGravity();
                }
                else 
                    enableGravity();

    }

    public static bool isBgMoving()
    {
        return bgMoving;
    }

}
