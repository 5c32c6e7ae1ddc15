/*
 * Moves a fountain's water and two linked transforms, a jelly and a lift, upward and plays its
 * sounds. Start stores the rest positions and the emitter damping, then plays the low clip. Each
 * frame Update raises both transforms to their start heights until the jelly leaves the x range of
 * -7 to 7. Crossing that range ends the rise for good and destroys the lift. TurnOnFountain starts
 * GoUp, which boosts the water, switches to the high clip and lifts both for about three seconds.
 * TurnOffFountain starts GoDown, which slows the water, restores the low clip and the positions,
 * and re-arms TurnOnFountain.
 */
using UnityEngine;
using System.Collections;

public class FountainControl : MonoBehaviour
{
   public GameObject _water;
	
   public Transform targetJelly;
   public Transform targetLift;
   
   private Transform jelly;
   private Transform lift;

   private Vector3 savePosition;
   private Vector3 liftSavePosition;
   
   
   private float _damping;

   public AudioClip low;
   public AudioClip high;
	
   /// <summary>
   /// Starts true. Once the jelly passes x 7 or -7, it turns false and stays false, so neither
   /// Update nor GoUp moves the jelly again.
   /// </summary>
   private bool firstStep = true;

   /// <summary>
   /// Allows only one GoUp at a time. TurnOnFountain clears it, and only the end of GoDown sets it
   /// again.
   /// </summary>
   private bool checkOne = true;
   /// <summary>
   /// check1 and check2 flip against each other, so audio is stopped or played once per change of
   /// GameInfo.mute rather than on every frame.
   /// </summary>
   private bool check1 = true;
   private bool check2 = true;
	
   void Awake()
   {
       audio.Stop();
   }

   // Use this for initialization
   void Start ()
   {
       // Layers 8 through 17 stop colliding with layer 29.
       for(int i=8;i<18;i++)
       {
           Physics.IgnoreLayerCollision(i,29,true);
       }

       jelly = targetJelly;
       lift = targetLift;

	   // The original damping is kept so that GoUp can restore it after one frame at 1.0.
	   _damping = _water.GetComponent<ParticleAnimator>().damping;
	
       savePosition = transform.localPosition;

       liftSavePosition = lift.localPosition;

       audio.clip = low;
       if(!GameInfo.mute)
       audio.Play();
   }

   void Update()
   {
       if(firstStep)
       {
           // At 5 units per second, the jelly rises until it reaches y -10 and the lift until it
           // reaches y -15.
           if(jelly != null && jelly.position.y < -10.0f)
           {
               jelly.Translate(Vector3.up*Time.deltaTime*5.0f);
           }

           if(lift.position.y < -15.0f)
           {
               lift.Translate(Vector3.up*Time.deltaTime*5.0f);
           }

       }
       if(jelly != null)
       {
           // Leaving this x band ends the first phase and removes the lift. After that, GoUp and
           // GoDown skip the lift through their null checks.
           if(jelly.position.x > 7.0f || jelly.position.x < -7.0f)
           {
               firstStep = false;

               if(lift != null)
                  Destroy(lift.gameObject);
           }
           
       }

       if(GameInfo.mute && check1)
       {
           check1 = false;
           check2 = true;
           audio.Stop();
       }
       else if(!GameInfo.mute && check2)
       {
           check2 = false;
           check1 = true;
           audio.Play();
       }
   }
	
   public void TurnOnFountain()
   {
       if(checkOne)
       {
           checkOne = false;
           StartCoroutine(GoUp());
       }
   }
	
   IEnumerator GoUp()
   {
	   // For one frame the water gets damping 1.0 and an upward velocity of 38, then its stored
	   // damping returns.
	   _water.GetComponent<ParticleAnimator>().damping = 1.0f;
       _water.particleEmitter.localVelocity = Vector3.up*38.0f;

	   yield return true;
	
	   _water.GetComponent<ParticleAnimator>().damping = _damping;

       bool temp = true;

       
       float elapsedTime = 0.0f;
       int cnt = 0;
       float _speed = 30.0f;
       
       audio.Stop();
       audio.clip = high;
       if(!GameInfo.mute)
       audio.Play();

       while(temp && jelly != null)
       {
           // Speed falls with the frame count. Frames 0–5 move at 30 units per second, frames 6–19
           // at 20 and later frames at 15. At 60 fps that is 0.1 s at 30, then about 0.23 s at 20.
           if(cnt < 6)
           {
               _speed = 30.0f;
           }
           else if(cnt >=6 && cnt < 20)
           {
               _speed = 20.0f;
           }
           else
           {
               _speed = 15.0f;
           }


           // The jelly stops at y 19.5 and the lift at 14.5, but the loop keeps running until its
           // time is up.
           if(jelly.position.y < 19.5 && firstStep == true)
           {
               jelly.Translate(Vector3.up*Time.deltaTime*_speed);
           }
           

           if(lift != null)
           {
               if(lift.position.y < 14.5)
               {
                   lift.Translate(Vector3.up*Time.deltaTime*_speed);
               }
           }

           elapsedTime += Time.deltaTime;
           // The loop ends on the first frame after more than 3 s have passed, or sooner if the
           // jelly becomes null.
           if(elapsedTime > 3.0f)
           {
               temp = false;
           }

           cnt++;

           yield return true;

       }
   }

   public void TurnOffFountain()
   {
       StartCoroutine(GoDown());
   }

   IEnumerator GoDown()
   {
       bool temp = true;

       while(temp)
       {
           // The velocity drops by one unit on each frame until y is 10 or less. Starting from
           // GoUp's 38, that takes 28 frames.
           _water.particleEmitter.localVelocity += Vector3.down;
           
           if(_water.particleEmitter.localVelocity.y <= 10.0f)
           {
               temp = false;
           }

           yield return true;
       }

       // The clip plays at half volume for 0.5 s, then the low clip returns at full volume.
       audio.volume = 0.5f;
       yield return new WaitForSeconds(0.5f);
       audio.Stop();
       audio.volume = 1.0f;
       audio.clip = low;
       if(!GameInfo.mute)
       audio.Play();
       // This object and the lift, if it still exists, go back to the local positions recorded in
       // Start.
       transform.localPosition = savePosition;


       if(lift != null)
           lift.localPosition = liftSavePosition;

       checkOne = true;
   }
}
