/*
 * Drives the skier each physics step. Forward speed picks a score multiplier and banner.
 * Horizontal input turns the body and both skis and sets the sideways push. While both ski
 * FixedJoints exist, the force is applied and the height held at 1. Once either joint is gone, the
 * next step plays the collision sound, replaces the player with a ragdoll and sends PlayerDead and
 * a lower volume to the manager. Trigger tags add multiplied points to score, which each step
 * copies into currentScore for display and for the manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class MovementForce : MonoBehaviour
{
    public float Speed;
    public int velocityMultiplier = 10;
    public int constantMultiplier = 5;
    public int antiMultiplier = 2;
    public int rotationMultiplier = 5;
    public int idleMultiplier = 100;
    public GameObject gameManager;
    public GameObject SkiiLeft;
    public GameObject SkiiRight;
    public Text scoreText;
    public Text scoreMultiplierText;
    public ParticleSystem skidParticle;
    public GameObject ragDoll;

    private GameObject spawnedRagdoll;
    private FixedJoint SkiiLeftFixedJoint;
    private FixedJoint SkiiRightFixedJoint;

    /// <summary>
    /// Set once either ski joint is gone and never cleared, since the crash destroys this object.
    /// </summary>
    private bool hit = false;
    public int score = 0;
    public int currentScore;
    public float scoreMultiplier = 0.5f ;
    private string scoreMultiplierString;

    private Rigidbody SkiiLeftRigidbody;
    private Rigidbody SkiiRightRigidbody;
    private Rigidbody rb;
    private Vector3 movement;
    private Vector3 rot ;
    private Vector3 currentAngle;
    private float directionx;

    private ParticleSystem.EmissionModule em;
    private bool playerDown;
    private bool speedAbove50 = false;
    private bool speedAbove65 = false;
    private bool emissionActive = false;

    private AudioSource skiiTurnAudioSource;
    
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        movement.z = 10;
        skiiTurnAudioSource = GetComponent<AudioSource>();
        SkiiLeftFixedJoint = SkiiLeft.GetComponent<FixedJoint>();
        SkiiRightFixedJoint = SkiiRight.GetComponent<FixedJoint>();
        SkiiLeftRigidbody = SkiiLeft.GetComponent<Rigidbody>();
        SkiiRightRigidbody = SkiiRight.GetComponent<Rigidbody>();
        em = skidParticle.emission;
        em.enabled = false;


    }

    
    void FixedUpdate()
    {
        // Below a forward speed of 30 the multiplier is 0.5 and the banner is blank; from 60 the
        // banner shows 2x, and from 80 it shows 3x.
        if(rb.velocity.z < 30)
        {
            scoreMultiplier = 0.5f;
            scoreMultiplierString = string.Empty;
        }
        else if (rb.velocity.z >= 30 && rb.velocity.z<60)
        {
            scoreMultiplier = 1f;
            scoreMultiplierString = string.Empty;

        }
        else if (rb.velocity.z >= 60 && rb.velocity.z < 80)
        {
            scoreMultiplier = 2;
            scoreMultiplierString = "2x";

        }
        else if (rb.velocity.z >= 80)
        {
            scoreMultiplier = 3f;
            scoreMultiplierString = "3x";

        }

        directionx = CrossPlatformInputManager.GetAxis("Horizontal");
    
        movement.x = directionx;
        if(rb.velocity.z > 50 && speedAbove50 == false){
            speedAbove50 = true;
            gameManager.SendMessage("SpeedVolume",0.8f);
        }
        if(rb.velocity.z > 65 && speedAbove65 == false){
            speedAbove65 = true;
            gameManager.SendMessage("SpeedVolume",1f);
        }
        // Destroyed FixedJoints compare as false, so losing either ski joint ends steering and
        // marks the crash.
        if(SkiiLeftFixedJoint && SkiiRightFixedJoint)
        {
            if(directionx>0.9)
            {
                // The turn force grows with forward speed and is damped by sideways speed: with
                // the defaults, vz 40 and vx 5 give 400 - 10 = 390 plus the Speed term, before
                // AddForce scales it again.
                movement.x = velocityMultiplier * rb.velocity.z + Speed * constantMultiplier * Time.fixedDeltaTime - rb.velocity.x *  antiMultiplier;
                rot.y = 55;
                // Inside FixedUpdate, Time.deltaTime equals the fixed step, so with a 0.02 s step
                // and rotationMultiplier 5 the heading moves a tenth of the way toward 55 degrees
                // each step.
                currentAngle = new Vector3(0, Mathf.LerpAngle(currentAngle.y, rot.y, Time.deltaTime * rotationMultiplier), 0);
                transform.eulerAngles = currentAngle;
                SkiiLeft.transform.eulerAngles = currentAngle;
                SkiiRight.transform.eulerAngles = currentAngle;
                skidParticle.transform.eulerAngles = currentAngle * -1;

                // Skid particles and the turn sound start once per turn and only above a forward
                // speed of 20; they stop when input returns to centre.
                if(rb.velocity.z > 20 && emissionActive==false)
                {
                    emissionActive = true;
                    em.enabled = true;
                    skiiTurnAudioSource.Play();
                }

            }
            else if(directionx<-0.9)
            {
                movement.x = -(velocityMultiplier * rb.velocity.z + Speed * constantMultiplier * Time.fixedDeltaTime) - rb.velocity.x * antiMultiplier;
                rot.y = -55;
                currentAngle = new Vector3(0, Mathf.LerpAngle(currentAngle.y, rot.y, Time.deltaTime * rotationMultiplier), 0);
                transform.eulerAngles = currentAngle;
                SkiiLeft.transform.eulerAngles = currentAngle;
                SkiiRight.transform.eulerAngles = currentAngle;
                skidParticle.transform.eulerAngles = currentAngle * -1;


                if(rb.velocity.z > 20 && emissionActive==false)
                {
                    emissionActive = true;
                    em.enabled = true;
                    skiiTurnAudioSource.Play();

                }
            }
            else
            {
                // Without input, sideways speed is damped: vx 3 with a 0.02 s step and the default
                // 100 gives -6.
                movement.x = -idleMultiplier * rb.velocity.x * Time.fixedDeltaTime;
                rot.y = 0;
                currentAngle = new Vector3(0, Mathf.LerpAngle(currentAngle.y, rot.y, Time.deltaTime * rotationMultiplier), 0);
                transform.eulerAngles = currentAngle;
                SkiiLeft.transform.eulerAngles = currentAngle;
                SkiiRight.transform.eulerAngles = currentAngle;

                if(emissionActive == true)
                {
                    emissionActive = false;
                    em.enabled = false;
                    skiiTurnAudioSource.Pause();
                }

            }
        }
        else{
            hit = true;
        }
    
        if(!hit)
        {
            currentScore = score;
            scoreText.text=currentScore.ToString("0");
            scoreMultiplierText.text = scoreMultiplierString;
            // movement.z stays 10 from Start, so every step also pushes forward.
            rb.AddForce(Speed * movement * Time.fixedDeltaTime);

            Vector3 temp = transform.position ;
            temp.y = 1;
            transform.position = temp;
        }
        else if(playerDown==false)
        {
            playerDown = true;
            PlayCollisionSounds();
            WhenPlayerHits();
        }
       

        
    }
    public void WhenPlayerHits()
    {
        // Destroy is deferred to frame end, so PlayerDead on the manager can still read
        // currentScore and this position.
        spawnedRagdoll = Instantiate(ragDoll,gameObject.transform.position,gameObject.transform.rotation);
        Destroy(gameObject);
        gameManager.SendMessage("PlayerDead");
        gameManager.SendMessage("SpeedVolume",0.3f);
        scoreMultiplierText.text = string.Empty;
        if( Social.localUser.authenticated ){
            Social.ReportScore(currentScore,"YOUR_LEADERBOARD_ID", (bool success) => {
                return;
            });
        }

    }
    public void DestroyRagdoll(){
        // FindWithTag returns a single match, so each call removes at most one ragdoll.
        if(GameObject.FindWithTag("RagDoll")){
            spawnedRagdoll = GameObject.FindWithTag("RagDoll");
            print("Destroy Ragdoll called");
            Destroy(spawnedRagdoll);
        }
    }
    /// <summary>
    /// Releases both skis as heavier free bodies; the destroyed joints are what FixedUpdate reads
    /// as a hit on a later step.
    /// </summary>
    void SkiiOnCollision() {
        
        SkiiLeftRigidbody.mass = 10;
        SkiiRightRigidbody.mass = 10;
        SkiiLeftRigidbody.useGravity = true;
        SkiiRightRigidbody.useGravity = true;
        Destroy(SkiiLeftFixedJoint);
        Destroy(SkiiRightFixedJoint);
    }

    void PlayCollisionSounds(){
        
        gameManager.SendMessage("CollisionAudio");
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "TreeLowPoint")
        {
            // Points are truncated after multiplying: at 0.5, a low tree adds (int)(s + 0.5),
            // which is nothing, a high tree adds 1 and a ground trigger adds 2.
            score = (int)(score + 1*scoreMultiplier);

        }
        if(other.tag == "TreeHighPoint")
        {
            score = (int)(score + 2*scoreMultiplier);

        }
        if(other.tag == "SpawnNextGround")
        {
            score = (int)(score + 5*scoreMultiplier);
        }

    }
}
