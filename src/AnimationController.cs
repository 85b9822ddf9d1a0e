/*
 * Drives an Animator from the character's physics and jump state. Each frame it sends horizontal
 * speed from the Rigidbody and the controller's jump flag to the "speed" and "jump" parameters.
 * StartAttack picks a random attack index from 1 to 6 and sets the "attack" integer. It then
 * schedules StopAttack after a delay chosen for that index, and StopAttack resets the parameter to
 * zero.
 */
using UnityEngine;

[RequireComponent(typeof(ThirdPersonController))]
public class AnimationController : MonoBehaviour
{
    public Animator target;
    public Rigidbody rigidbody;
    public ThirdPersonController controller;

    float CharacterSpeed
    {
        get
        {
            // The vertical part is dropped so jumping or falling doesn't raise the speed; e.g.
            // velocity (3, -5, 4) gives 5.
            return new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z).magnitude;
        }
    }

    void Start()
    {
        // References are looked up only when the Inspector left them empty; RequireComponent
        // guarantees the controller exists, but not the Rigidbody.
        if (rigidbody == null)
        {
            rigidbody = GetComponent<Rigidbody>();
        }
        if (controller == null)
        {
            controller = GetComponent<ThirdPersonController>();
        }
    }

    void OnJump()
    {
    }

    void OnLand()
    {
    }

    void Fall()
    {
    }

    void Land()
    {
    }

    void FixedUpdate()
    {
        
    }

    void StopAttack()
    {
        target.SetInteger("attack", 0);
    }

    void StartAttack()
    { 
         
        // The integer overload excludes the upper bound, so the result is 1 through 6.
        int randomNum=Random.Range(1, 7);
        target.SetInteger("attack", randomNum);
        Debug.Log("Random Attack Number is " + randomNum);
     

        // Each delay sets how long the chosen attack value stays on before it is cleared; e.g.
        // index 3 is reset after 2.22 seconds.
        if (randomNum == 1)
        {
            Invoke("StopAttack", 2.09f);
        }

        if (randomNum == 2)
        {
            Invoke("StopAttack", 1.02f);
        }

        if (randomNum == 3)
        {
            Invoke("StopAttack", 2.22f);
        }
        if (randomNum == 4)
        {
            Invoke("StopAttack", 1.14f);
        }
        if (randomNum == 5)
        {
            Invoke("StopAttack", 1.14f);
        }
        if (randomNum == 6)
        {
            Invoke("StopAttack", 2.1f);
        }
    }

    void Update()
    {

        // Runs every frame and needs target, rigidbody and controller to be set by now.
        target.SetFloat("speed", CharacterSpeed);
        target.SetBool("jump", controller.isJumping);
        
    }

    void LateUpdate()
    {
        
    }
}
