/*
 * Drives a held-item rig each frame: it sways the object toward a rotation built from mouse
 * movement, switches which of five objects is shown, and runs a flashlight whose charge drains
 * only while the light is on and the first object is active. Update reads input and drains
 * BatteryLife. When the charge reaches zero, it swaps in a spare from BatteryCount. It then picks
 * one battery icon and eases the spotlight intensity by charge band. ToggleLight tweens the light
 * on or off with DOTween and plays a sound. AddBattery and GetBatteryPercentage let other code
 * refill and read the charge.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HandController : MonoBehaviour
{

   [SerializeField] private Text TxtBatteryCount;
   
   [Header("Sway Controller")]
   [SerializeField] private float Smooth = 8f;
   [SerializeField] private float Multiplier = 2f;

   [Header("Weapon Switch Controller")] 
   public GameObject gameObject01;
   public GameObject gameObject02;
   public GameObject gameObject03;
   public GameObject gameObject04;
   public GameObject gameObject05;

   [Header("Flashlight Controller")] 
   [SerializeField]private Light SpotLight;
   /// <summary>
   /// Target of ToggleLight's tween when switching on; CurrentIntensity holds the last tween
   /// target.
   /// </summary>
   private float MaxIntensity = 2.7f;
   private float CurrentIntensity;
   
   [Header("Audio Controller")]

   [SerializeField] private AudioSource AudioSource;
   [SerializeField] private AudioClip FlashLightOpenSfx;
   [SerializeField] private AudioClip FlashLightCloseSfx;

   /// <summary>
   /// BatteryLife counts down in seconds of lit time, so with the defaults one battery gives 30
   /// seconds; GetBatteryPercentage divides it by BatteryMaxLife.
   /// </summary>
   [SerializeField] private float BatteryLife = 30f;
   [SerializeField] private float BatteryMaxLife =30f;

   /// <summary>
   /// Spare batteries, shown in TxtBatteryCount every frame; AddBattery stops at MaxBatteryCount.
   /// </summary>
   [SerializeField] public int BatteryCount = 2;
   [SerializeField] private int MaxBatteryCount =5;

   [Header("Battery Percentage")] 
   [SerializeField] private GameObject FullBattery;
   [SerializeField] private GameObject HalfBattery;
   [SerializeField] private GameObject LowBattery;
   [SerializeField] private GameObject VeryLowBattery;
   [SerializeField] private GameObject EmptyBattery;
   [SerializeField] private GameObject NoBattery;
   
   public static object instance { get; internal set; }
   
    /// <summary>
    /// LightOn starts true, so the light counts as on until the first toggle; FlashLightCanOpen
    /// goes false once the charge and all spares are spent.
    /// </summary>
    private bool LightOn = true;
    private bool FlashLightCanOpen = true;
    // Start is called before the first frame update
    void Start()
    {
        // The serialized AudioSource is replaced by the one on this object, so one must be
        // attached here.
        AudioSource = GetComponent<AudioSource>();
        CurrentIntensity = SpotLight.intensity;
        // All five objects start hidden, so no charge drains until the first one is shown.
        gameObject01.SetActive(false);
        gameObject02.SetActive(false);
        gameObject03.SetActive(false);
        gameObject04.SetActive(false);
        gameObject05.SetActive(false);
        


    }

    // Update is called once per frame
    void Update()
    {
        TxtBatteryCount.text = BatteryCount.ToString();
        
        float mouseX = Input.GetAxis("Mouse X") * Multiplier;
        float mouseY = Input.GetAxis("Mouse Y") * Multiplier;
        
        // Pitch uses -mouseY so the object tilts against vertical mouse motion; a still mouse
        // gives the identity rotation and the object eases back to rest.
        Quaternion rotationX = Quaternion.AngleAxis(-mouseY,Vector3.right);
        Quaternion rotationY = Quaternion.AngleAxis(mouseX,Vector3.up);
        Quaternion targetrotation = rotationX * rotationY;
        
        // Lerp by deltaTime * Smooth moves a fraction of the remaining angle each frame: at 60 fps
        // with Smooth 8 that is about 13 percent.
        transform.localRotation = Quaternion.Lerp(transform.localRotation, targetrotation, Time.deltaTime * Smooth);
        
        
        // Ignored once FlashLightCanOpen is false, which happens after the last battery has run
        // out.
        if (Input.GetKeyDown(Controller.instance.flashLightKey) && FlashLightCanOpen)
        {
            ToggleLight();
        }

        if (LightOn && gameObject01.activeSelf)
        {
            BatteryLife -= Time.deltaTime;
        }

        // When charge runs out, a spare battery is swapped in if one is left and the light can be
        // switched on again; with none left, the light is forced off and locked.
        if (BatteryLife <= 0)
        {
                if (BatteryCount <= 0)
                {
                    if (LightOn)
                    {
                        ToggleLight();
                    }
                

                    // Held at zero so GetBatteryPercentage reads 0.
                    BatteryLife = 0;
                    FlashLightCanOpen = false;
                }
                else
                {
                    BatteryLife = BatteryMaxLife;
                    BatteryCount--;
                    FlashLightCanOpen = true;
                    // Returning here skips the gauge and key handling for this one frame, and the
                    // new charge shows on the next.
                    return;
                }
            
        }

        if (LightOn)
        {
            // Bands are above 95, 75 to 95, 50 to 75, 25 to 50, 0 to 25, and 0 or less; with
            // BatteryMaxLife 30, 15 seconds left gives 50 percent, which falls in the 25 to 50
            // band and shows VeryLowBattery.
            float batteryPercentage = GetBatteryPercentage();
        
            // Activate or deactivate battery UI elements based on battery life percentage 
            if (batteryPercentage > 95)
            {
                // Each branch leaves exactly one of the six icons active.
                FullBattery.SetActive(true);
                HalfBattery.SetActive(false);
                LowBattery.SetActive(false);
                VeryLowBattery.SetActive(false);
                EmptyBattery.SetActive(false);
                NoBattery.SetActive(false);
                
                // Each band eases intensity toward its own level, from 3 at full down to 2 when
                // empty, by a deltaTime share of the gap; this runs alongside any DOIntensity
                // tween started by ToggleLight.
                SpotLight.intensity = Mathf.Lerp(SpotLight.intensity,3f,Time.deltaTime );

            }
            else if (batteryPercentage <= 95 && batteryPercentage > 75)
            {
                FullBattery.SetActive(false);
                HalfBattery.SetActive(true);
                LowBattery.SetActive(false);
                VeryLowBattery.SetActive(false);
                EmptyBattery.SetActive(false);
                NoBattery.SetActive(false);
                SpotLight.intensity = Mathf.Lerp(SpotLight.intensity,2.8f,Time.deltaTime);
            
            }
            else if (batteryPercentage <= 75 && batteryPercentage > 50)
            {
                FullBattery.SetActive(false);
                HalfBattery.SetActive(false);
                LowBattery.SetActive(true);
                VeryLowBattery.SetActive(false);
                EmptyBattery.SetActive(false);
                NoBattery.SetActive(false);
                SpotLight.intensity = Mathf.Lerp(SpotLight.intensity,2.6f,Time.deltaTime);
            }
            else if (batteryPercentage <= 50 && batteryPercentage > 25)
            {
                FullBattery.SetActive(false);
                HalfBattery.SetActive(false);
                LowBattery.SetActive(false);
                VeryLowBattery.SetActive(true);
                EmptyBattery.SetActive(false);
                NoBattery.SetActive(false);
                SpotLight.intensity =  Mathf.Lerp(SpotLight.intensity,2.4f,Time.deltaTime);
            }
            else if (batteryPercentage <= 25 && batteryPercentage > 0)
            {
                FullBattery.SetActive(false);
                HalfBattery.SetActive(false);
                LowBattery.SetActive(false);
                VeryLowBattery.SetActive(false);
                EmptyBattery.SetActive(true);
                NoBattery.SetActive(false);
                SpotLight.intensity =  Mathf.Lerp(SpotLight.intensity,2.2f,Time.deltaTime);
            }
            else
            {
                FullBattery.SetActive(false);
                HalfBattery.SetActive(false);
                LowBattery.SetActive(false);
                VeryLowBattery.SetActive(false);
                EmptyBattery.SetActive(false);
                NoBattery.SetActive(true);
                SpotLight.intensity =  Mathf.Lerp(SpotLight.intensity,2f,Time.deltaTime);
            }
        }
        
        // Silah değiştirme kodlarımız.
        if (Input.GetKeyDown("1") ||Input.GetKeyDown(KeyCode.F))
        {
            // Key 1 or F toggles the first object and hides the rest, so a second press leaves
            // none shown.
            gameObject01.SetActive(!gameObject01.activeSelf);
            gameObject02.SetActive(false);
            gameObject03.SetActive(false);
            gameObject04.SetActive(false);
            gameObject05.SetActive(false);
            
        }
        // Keys 2 to 5 work the same way for their own object.
        if (Input.GetKeyDown("2"))
        {
            gameObject01.SetActive(false);
            gameObject02.SetActive(!gameObject02.activeSelf);
            gameObject03.SetActive(false);
            gameObject04.SetActive(false);
            gameObject05.SetActive(false);
        }
        if (Input.GetKeyDown("3"))
        {
            gameObject01.SetActive(false);
            gameObject02.SetActive(false);
            gameObject03.SetActive(!gameObject03.activeSelf);
            gameObject04.SetActive(false);
            gameObject05.SetActive(false);
        }
        if (Input.GetKeyDown("4"))
        {
            gameObject01.SetActive(false);
            gameObject02.SetActive(false);
            gameObject03.SetActive(false);
            gameObject04.SetActive(!gameObject04.activeSelf);
            gameObject05.SetActive(false);
        }
        if (Input.GetKeyDown("5"))
        {
            gameObject01.SetActive(false);
            gameObject02.SetActive(false);
            gameObject03.SetActive(false);
            gameObject04.SetActive(false);
            gameObject05.SetActive(!gameObject05.activeSelf);
        }
    }

    private void ToggleLight()
    {
        
    // Without the first object active, the call changes nothing: LightOn, the sound and the
    // intensity stay as they are.
    if (gameObject01.active)
    {
        LightOn = !LightOn;
        // Switching on targets MaxIntensity (2.7), and switching off targets 0.
        CurrentIntensity = LightOn ? MaxIntensity : 0;
        
        // DOTween fades the spotlight to the target over one second.
        SpotLight.DOIntensity(CurrentIntensity, 1);
        if (LightOn)
        {
            AudioSource.PlayOneShot(FlashLightOpenSfx);
        }
        else
        {
            AudioSource.PlayOneShot(FlashLightCloseSfx);
        }
    }
    }
    public void AddBattery()
    {
        // At MaxBatteryCount (5 by default), further pickups add nothing.
        if (BatteryCount < MaxBatteryCount)
        {
            BatteryCount++;
        }
    }

    public float GetBatteryPercentage()
    {
        // Full charge gives 100; no floor or cap is applied here.
        return (BatteryLife / BatteryMaxLife) * 100f;
    }
}
