/*
 * Drives the HUD text: health and stamina counters follow Controller events, and timed story lines
 * appear in TxtMesaj2. Start plays the opening sequence. Update starts the second sequence once
 * doorScript is unlocked and the third once keyScript is collected, each guarded by a played flag
 * so it runs once. In the scene named InGame, an open FinishDoor loads Level2.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
   [SerializeField] private Text TxtHealth;
   [SerializeField] private Text TxtStamina;

   //Yazı Alanları
   [SerializeField] private Text TxtMesaj2;

   //Level Açıklamaları
   [SerializeField] private Kapi doorScript;
   [SerializeField] private PickUpKey keyScript;
   [SerializeField] private Kapi FinishDoor;
   private bool level01Played = false;
   private bool level02Played = false;
   private bool level03Played = false;
   private enemyController enemyController;

   private string activeSceneName;
   private void OnEnable()
   {
      // Subscribed in OnEnable and removed in OnDisable, so a disabled UI gets no event calls.
      Controller.OnDamage += UpdateHealth;
      Controller.OnHeal += UpdateHealth;
      Controller.OnStaminaChanged += UpdateStamina;
   }

   private void OnDisable()
   {
      Controller.OnDamage -= UpdateHealth;
      Controller.OnHeal -= UpdateHealth;
      Controller.OnStaminaChanged -= UpdateStamina;
   }
   void Start()
   {
      TxtMesaj2.enabled = false;
      // Shows 100 before any event arrives; the "00" format pads to two digits, so 5 reads 05.
      UpdateHealth(100); //Başlangıç için darbe.
      UpdateStamina(100);
      // Sets the flag and starts the opening lines.
      Level01();

      // Stored once, because Update compares it every frame.
      activeSceneName = SceneManager.GetActiveScene().name;
   }

   private void Update()
   {
      Level02();
      Level03();

      if (activeSceneName == "InGame")
      {
         // isOpen turns true as soon as the door is toggled, before it has swung open.
         if (FinishDoor.isOpen)
         {
            FinishGame();
         }
      }
   }

   void UpdateHealth(float CurrentHealth)
   {
      TxtHealth.text = CurrentHealth.ToString("00");
   }

   void UpdateStamina(float CurrentStamina)
   {
      TxtStamina.text = CurrentStamina.ToString("00");
   }

   void Level01()
   {
      level01Played = true;
      StartCoroutine(Level01Timer());
   }

   IEnumerator Level01Timer()
   {
     
         // Each line shows for 3 seconds with 1-second gaps, and the goal line appears after a
         // 5-second pause and stays for 5 seconds, about 21 seconds in all.
         TxtMesaj2.enabled = true;
         TxtMesaj2.text = "Lanet olsun, burada neler oluyor?\nTüm herkes nereye kayboldu?";
         yield return new WaitForSeconds(3);
         TxtMesaj2.text = "";
         TxtMesaj2.enabled = false;
        
         yield return new WaitForSeconds(1);
        
         TxtMesaj2.enabled = true;
         TxtMesaj2.text = "Telefon çekmiyor etrafta kimse yok, bu nasıl bir saçmalık böyle!!!";
         yield return new WaitForSeconds(3);
         TxtMesaj2.text = "";
         TxtMesaj2.enabled = false;
        
         yield return new WaitForSeconds(1);
        
         TxtMesaj2.enabled = true;
         TxtMesaj2.text = "Sanırım yakında bir motel vardı umarım orada birileri vardır.";
         yield return new WaitForSeconds(3);
         TxtMesaj2.text = "";
         TxtMesaj2.enabled = false;
       
         yield return new WaitForSeconds(5);
        
         TxtMesaj2.enabled = true;
         TxtMesaj2.text = "Motele gidip birilerini bulmaya çalış.";
         
         yield return new WaitForSeconds(5);
       
         TxtMesaj2.text = "";
         TxtMesaj2.enabled = false;

         StopCoroutine(Level01Timer());
      
   }

   void Level02()
   {
      // The coroutine sets level02Played before its first wait, so later frames see it true and
      // start no second copy.
      if (!level02Played && !doorScript.isLocked)
      {
         StartCoroutine(Level02Timer());
      }
   }
   IEnumerator Level02Timer()
   {
      if (!level02Played)
      {
         level02Played = true;
         TxtMesaj2.enabled = true;
         TxtMesaj2.text = "Bu anahtar hangi odanın acaba?";
         yield return new WaitForSeconds(3);
         TxtMesaj2.text = "";
         TxtMesaj2.enabled = false;
         StopCoroutine(Level02Timer());

      }
   }

   void Level03()
   {
      // PickUpKey.OnInteract sets isCollected and also unlocks its door; if that door is
      // doorScript, both sequences start in the same frame and share TxtMesaj2.
      if (!level03Played && keyScript.isCollected)
      {
         StartCoroutine(Level03Timer());
      }
   }

   IEnumerator Level03Timer()
   {
      if (!level03Played)
      {
         level03Played = true;
         TxtMesaj2.enabled = true;
         TxtMesaj2.text = "Bu anahtar bir karavana ait olmalı. Acaba neden burada bıraktılar?";
         yield return new WaitForSeconds(3);
         TxtMesaj2.text = "";
         TxtMesaj2.enabled = false;
        
         yield return new WaitForSeconds(1);
        
         TxtMesaj2.enabled = true;
         TxtMesaj2.text = "Karavan parkına git ve anahtarın hangi karavana ait olduğunu öğren!";
         yield return new WaitForSeconds(5);
        
         TxtMesaj2.text = "";
         TxtMesaj2.enabled = false;
         StopCoroutine(Level03Timer());

      }
        
   }

   void FinishGame()
   {
      
      // Loads by name, so the scene must be in the build settings.
      SceneManager.LoadScene("Level2");
      
   }

}
