using UnityEngine;

public class FPSController : MonoBehaviour
{
    [Header("Movement")]
    public float walkSpeed = 3f; // Speed when walking
    public float runSpeed = 6f; // Speed when running
    public float jumpForce = 8f; // Force applied when jumping
    public float gravity = 20f; // Gravity applied to the player
    
    public bool isCrouching = false; // Whether the player is crouching or not
    [Header("Crouch")]
    public float crouchHeight = 1f; // Height of the player when crouching
    public float standingHeight = 2f; // Height of the player when standing
    public float crouchTransitionDuration = 0.25f; // Duration of the crouch transition
    
    [Header("Head Bob")]
    public float walkBobSpeed = 14f; // Speed of head bobbing when walking
    public float walkBobAmount = 0.05f; // Amount of head bobbing when walking
    public float runBobSpeed = 18f; // Speed of head bobbing when running
    public float runBobAmount = 0.11f; // Amount of head bobbing when running
    public float crouchBobSpeed = 8f; // Speed of head bobbing when crouching
    public float crouchBobAmount = 0.025f; // Amount of head bobbing when crouching
    
    [Header("Footsteps")]
    public float baseStepSpeed = 0.5f; // Base time interval between footstep sounds
    public float runStepMultiplier = 0.6f; // Speed multiplier for footsteps when running
    public float crouchStepMultiplier = 1.5f; // Speed multiplier for footsteps when crouching
    
    [Header("Animation")]
    public AnimationCurve movementCurve; // Animation curve for smooth movement
    public AnimationCurve jumpCurve; // Animation curve for smooth jumping
    public AnimationCurve crouchCurve; // Animation curve for smooth crouching
    
    [Header("Health")]
    public float maxHealth = 100f; // Maximum health of the player
    public float currentHealth; // Current health of the player
    
    private CharacterController controller; // Reference to the CharacterController component
    private Vector3 moveDirection; // Direction the player is moving
    private float turnVelocity; // Turning speed kept by SmoothDampAngle between frames
    
    private float stepCycle; // Current step cycle
    private float nextStep; // Time until the next footstep sound
    private bool previouslyGrounded; // Whether the player was previously grounded
    
    private AudioSource audioSource; // Reference to the AudioSource component
    public AudioClip[] footstepSounds; // Array of footstep sounds
    
    private Camera mainCamera; // Reference to the main camera
    private float originalCameraYPosition; // Original Y position of the camera
    private float timer; // Timer for head bobbing
    
    private void Start()
    {
        controller = GetComponent<CharacterController>();
        audioSource = GetComponent<AudioSource>();
        mainCamera = Camera.main;
        originalCameraYPosition = mainCamera.transform.localPosition.y;
        currentHealth = maxHealth;
    }
    
    private void Update()
    {
        HandleMovementInput();
        HandleMouseLook();
        HandleJump();
        HandleCrouch();
        HandleHeadBob();
        HandleFootsteps();
    }
    
    private void HandleMovementInput()
    {
        float horizontalInput = Input.GetAxis("Horizontal");
        float verticalInput = Input.GetAxis("Vertical");
        
        Vector3 movementInput = new Vector3(horizontalInput, 0f, verticalInput);
        
        if (movementInput != Vector3.zero)
        {
            float targetAngle = Mathf.Atan2(movementInput.x, movementInput.z) * Mathf.Rad2Deg + mainCamera.transform.eulerAngles.y;
            // SmoothDampAngle keeps turnVelocity between frames, so the turn toward the target
            // heading eases in over about 0.1 seconds.
            float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetAngle, ref turnVelocity, 0.1f);
            transform.rotation = Quaternion.Euler(0f, angle, 0f);
            
            Vector3 moveVector = Quaternion.Euler(0f, targetAngle, 0f) * Vector3.forward;
            // This is the time of the last key, so movementCurve needs at least one key or this
            // index fails.
            float animationTime = movementCurve.keys[movementCurve.length - 1].time;
            // Crouching uses walkSpeed divided by crouchStepMultiplier, so with defaults it moves at
            // 3 / 1.5 = 2 before the curve. The vertical speed is kept.
            moveDirection = (moveVector.normalized * (isCrouching ? walkSpeed / crouchStepMultiplier : Input.GetKey(KeyCode.LeftShift) ? runSpeed : walkSpeed) * movementCurve.Evaluate(Time.time % animationTime)) / animationTime + Vector3.up * moveDirection.y;
        }
        else
        {
            // The vertical speed is kept, so a jump from standing still rises and falls.
            moveDirection = new Vector3(0f, moveDirection.y, 0f);
        }
        
        // Gravity is taken off every frame, so the jump speed set in HandleJump slows and a fall
        // speeds up; on the ground the fall speed starts again from zero.
        if (controller.isGrounded && moveDirection.y < 0f)
        {
            moveDirection.y = 0f;
        }
        moveDirection.y -= gravity * Time.deltaTime;
        controller.Move(moveDirection * Time.deltaTime);
    }
    
    private void HandleMouseLook()
    {
        float mouseX = Input.GetAxis("Mouse X");
        float mouseY = Input.GetAxis("Mouse Y");
        
        // Pitch is read back from localEulerAngles, which returns 0 to 360, so it is taken as -180
        // to 180 before the clamp.
        float xRotation = Mathf.DeltaAngle(0f, transform.localEulerAngles.x) + mouseY;
        // Limit the rotation angle to prevent the camera from flipping
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);
        
        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
        mainCamera.transform.Rotate(Vector3.up * mouseX);
    }
    
    private void HandleJump()
    {
        // isGrounded reflects the last controller.Move call, which runs earlier in the same
        // Update.
        if (Input.GetButtonDown("Jump") && controller.isGrounded)
        {
            moveDirection.y = jumpForce;
            PlayJumpAnimation();
        }
    }
    
    private void HandleCrouch()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            isCrouching = !isCrouching;
            // Pressing C again before the transition ends starts a second coroutine alongside the
            // first, and both write the height.
            StartCoroutine(CrouchTransition());
            PlayCrouchAnimation();
        }
    }
    
    private System.Collections.IEnumerator CrouchTransition()
    {
        float startHeight = controller.height;
        float targetHeight = isCrouching ? crouchHeight : standingHeight;
        float currentTime = 0f;
        
        while (currentTime < crouchTransitionDuration)
        {
            // The height ramps from its value at the moment of the press, so a reversal partway
            // through starts from the partial height.
            controller.height = Mathf.Lerp(startHeight, targetHeight, currentTime / crouchTransitionDuration);
            currentTime += Time.deltaTime;
            yield return null;
        }
        
        controller.height = targetHeight;
    }
    
    private void HandleHeadBob()
    {
        if (!controller.isGrounded)
            return;
        
        // Only horizontal speed triggers the bob, and the camera holds whatever offset it had when
        // the player stops or leaves the ground.
        if (Mathf.Abs(moveDirection.x) > 0.1f || Mathf.Abs(moveDirection.z) > 0.1f)
        {
            timer += Time.deltaTime * (isCrouching ? crouchBobSpeed : Input.GetKey(KeyCode.LeftShift) ? runBobSpeed : walkBobSpeed);
            mainCamera.transform.localPosition = new Vector3(
                mainCamera.transform.localPosition.x,
                originalCameraYPosition + (isCrouching ? crouchBobAmount : Input.GetKey(KeyCode.LeftShift) ? runBobAmount : walkBobAmount) * Mathf.Sin(timer),
                mainCamera.transform.localPosition.z
            );
        }
    }
    
    private void HandleFootsteps()
    {
        if (!controller.isGrounded || moveDirection.sqrMagnitude <= 0.1f)
            return;
        
        // Real speed plus a state bonus drives the cycle, and a new sound plays each time it grows
        // by baseStepSpeed; at 3 units per second plus 1, that is every 0.5 / 4 = 0.125 seconds.
        stepCycle += (controller.velocity.magnitude + (Input.GetKey(KeyCode.LeftShift) ? runStepMultiplier : isCrouching ? crouchStepMultiplier : 1f)) * Time.deltaTime;
        
        if (stepCycle >= nextStep)
        {
            PlayFootstepSound();
            nextStep = stepCycle + baseStepSpeed;
        }
    }
    
    private void PlayFootstepSound()
    {
        // An empty footstepSounds array makes this index fail.
        audioSource.PlayOneShot(footstepSounds[Random.Range(0, footstepSounds.Length)]);
    }
    
    private void PlayJumpAnimation()
    {
    }
    
    private void PlayCrouchAnimation()
    {
    }
    
    public void TakeDamage(float damage)
    {
        currentHealth -= damage;
        
        // This still calls Die on every later hit once health is at or below zero.
        if (currentHealth <= 0f)
        {
            Die();
        }
    }
    
    private void Die()
    {
    }
}
