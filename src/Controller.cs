using System;
using UnityEngine;

/// <summary>
/// The player's controls beside FPSController: the keys, health that comes back after a hit,
/// stamina for running, and the look ray that gives Targetable and Interactable objects focus.
/// </summary>
public class Controller : MonoBehaviour
{
    public static Controller instance;

    public static event Action<float> OnDamage;
    public static event Action<float> OnHeal;
    public static event Action<float> OnStaminaChanged;

    [Header("Keys")]
    public KeyCode interactionKey = KeyCode.E;
    public KeyCode flashLightKey = KeyCode.Q;
    public KeyCode pauseKey = KeyCode.Escape;

    [Header("Health")]
    [SerializeField] private float timeBeforeRegenStarts = 3f;
    [SerializeField] private float healthRegenPerSecond = 10f;

    [Header("Stamina")]
    [SerializeField] private float maxStamina = 100f;
    [SerializeField] private float staminaUsePerSecond = 10f;
    [SerializeField] private float staminaRegenPerSecond = 5f;

    [Header("Interaction")]
    [SerializeField] private float interactionDistance = 3f;
    [SerializeField] private LayerMask interactionLayer = 1 << 6;

    private FPSController fpsController;
    private float currentStamina;
    private float lastDamageTime;
    private Targetable currentTarget;

    // Health is kept by FPSController.
    public float CurrentHealth => fpsController.currentHealth;

    private void Awake()
    {
        instance = this;
        fpsController = GetComponent<FPSController>();
        currentStamina = maxStamina;
    }

    private void Update()
    {
        HandleHealthRegen();
        HandleStamina();
        HandleInteractionCheck();

        if (Input.GetKeyDown(interactionKey) && currentTarget is Interactable interactable)
        {
            interactable.OnInteract();
        }
    }

    /// <summary>
    /// How the enemies strike the player: FPSController takes the damage and the HUD is told.
    /// </summary>
    public static void OnTakeDamage(float damage)
    {
        instance.fpsController.TakeDamage(damage);
        instance.lastDamageTime = Time.time;
        OnDamage?.Invoke(instance.CurrentHealth);
    }

    private void HandleHealthRegen()
    {
        if (CurrentHealth < fpsController.maxHealth && Time.time >= lastDamageTime + timeBeforeRegenStarts)
        {
            fpsController.currentHealth = Mathf.Min(CurrentHealth + healthRegenPerSecond * Time.deltaTime, fpsController.maxHealth);
            OnHeal?.Invoke(CurrentHealth);
        }
    }

    private void HandleStamina()
    {
        // FPSController runs on LeftShift while a movement key is held.
        bool isRunning = Input.GetKey(KeyCode.LeftShift) && (Input.GetAxis("Horizontal") != 0f || Input.GetAxis("Vertical") != 0f);
        float stamina = Mathf.Clamp(currentStamina + (isRunning ? -staminaUsePerSecond : staminaRegenPerSecond) * Time.deltaTime, 0f, maxStamina);

        if (stamina != currentStamina)
        {
            currentStamina = stamina;
            OnStaminaChanged?.Invoke(currentStamina);
        }
    }

    private void HandleInteractionCheck()
    {
        Transform view = Camera.main.transform;
        Targetable target = null;

        if (Physics.Raycast(view.position, view.forward, out RaycastHit hit, interactionDistance, interactionLayer))
        {
            target = hit.collider.GetComponent<Targetable>();
        }

        if (target == currentTarget)
        {
            return;
        }

        if (currentTarget != null)
        {
            currentTarget.OnLosefocus();
        }

        currentTarget = target;

        if (currentTarget != null)
        {
            currentTarget.OnFocus();
        }
    }
}
