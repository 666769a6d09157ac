/*
 * Drives the player character: FixedUpdate moves it from cross-platform input axes, while Update
 * handles health regeneration, theft timing, the smoke immunity countdown, animation and the HUD
 * bars. Maximum stats come from ShopManager levels and ArmorController items, and hits from enemy
 * weapon triggers are split between the most expensive armor item and health. Entering a
 * "targetPos" trigger stores targObj and shows thieveObj, after which Update drains thieveTimer
 * and, at zero, pays money, refills health and advances the mission. At zero health
 * UpdateAnimation shows the lose window and disables the component, stopping Update and
 * FixedUpdate until NewLife re-enables it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;
using Analytics;

public class playerControl : MonoBehaviour {

	private static playerControl instance;
	/// <summary>
	/// Looks up the scene's playerControl on first use and caches it; Unity's overloaded null check
	/// also triggers a fresh lookup after the cached object is destroyed.
	/// </summary>
	public static playerControl Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType <playerControl>();
			}
			return instance;
		}
	}

	public GameManager gc;

    public Joystick joy;
    public LayerMask raycastMask;
    private CharacterController controller;
    private Vector3 moveDirection;
    private Quaternion playerRot;
    private float joyXsin;
    private float joyYsin;
    private int focusY;

    public bool isImmunity = false;

    [Header("-----=Stats=-----")]
    public float healthCurrent;
    public float healthMaximum;
    public float energyCurrent, energyMaximum;
    float armorCurrent;
	/// <summary>
	/// The setter pushes the value to armorBar truncated to int, so 12.7 shows as 12.
	/// </summary>
	public float ArmorCurrent {
		get {
			return armorCurrent;
		}
		set {
			armorCurrent = value;
			armorBar.Fill = (int)armorCurrent;
		}
	}
    public float armorMaximum;
    public float damage;

    [Header("-----=Weapon=-----")]
    public int weaponID;
    public weaponInfo[] weapons;
    public weaponInfo currentWeapon;
    public AnimationsHelper animationsHelper;

    [Header("-----=Game UI=-----")]
    public Image healthBar;
    public Image enegryBar;
    public Image immunityBar, thieveBar;
    public GameObject loseWindow;
    public Text smokeAmountText, potionAmountText;

    public bool isAttack;
    private float attackTimer;
    public ShopManager shp;
    Vector3 bloodPos;
    public GameObject blood, smoke, heal, nLife, thieveObj;
    public bool isThieved = false;
    /// <summary>
    /// Starts at 8 and drains 3 per second while a target is held, so a theft takes about 2.7
    /// seconds; UpdateUI divides by 8 for the bar.
    /// </summary>
    public float thieveTimer = 8;
    /// <summary>
    /// Set to 6 by throwSmoke; UpdateUI divides by 6, so the bar empties as immunity runs out.
    /// </summary>
    public float immunityTimer;
    public ParticleSystem smokeEffect;
    public SkinnedMeshRenderer model;
    public Material dif,invs;
    public attackCollider atCol;
    public Transform shadow;
    public GameObject fightNearby;
    public Bar armorBar;



    /// <summary>
    /// The "targetPos" trigger the player currently stands in, or null when there is none.
    /// </summary>
    GameObject targObj;
    float y;
    float ta;
    /// <summary>
    /// Holds the saved "difficulty" preference between death and NewLife, which writes it back.
    /// </summary>
    public int difficulty;
    /// <summary>
    /// Spawn pose captured in Awake so NewLife can put the player back there.
    /// </summary>
    Vector3 startPos;
    Quaternion startRot;

	/// <summary>
	/// currentWeapon must be set here, because both ChangeWeapon overloads deactivate it first;
	/// weaponID must be a valid index into weapons.
	/// </summary>
	void Awake(){
		startPos = transform.position;
		startRot = transform.rotation;
		controller = GetComponent<CharacterController>();
		animationsHelper = GetComponentInChildren<AnimationsHelper>();
		fightNearby.SetActive(false);

		currentWeapon = weapons [weaponID];
	}

    /// <summary>
    /// UpdateStats runs before the refill so the maxima are already current; in level 0 health and
    /// energy keep their inspector values and the armor bar is not set.
    /// </summary>
    void Start() {
		atCol = animationsHelper.target.GetComponent<attackCollider>();
        UpdateStats();
        if (Application.loadedLevel != 0){
            healthCurrent = healthMaximum;
            energyCurrent = energyMaximum;
            y = transform.position.y;
            difficulty = PlayerPrefs.GetInt("difficulty");
			SetArmorBar();
        }
		
    }

    /// <summary>
    /// Example: healthLvl 3 gives 160 health, staminaLvl 2 gives 120 energy, and damageLvl 5 gives
    /// 10 * 1.5 = 15 damage.
    /// </summary>
    public void UpdateStats() {
        healthMaximum = 100 + 20 * shp.healthLvl;
        energyMaximum = 100 + 10 * shp.staminaLvl;
        armorMaximum = 0;

		foreach (Armor arm in ArmorController.Instance.armor) {
			// Only items with a positive price count, so zero-price items add no armor.
			if (arm.CurrentItem.price > 0) {
				armorMaximum += arm.CurrentItem.CurrentArmor;
			}
		}

        damage = 10 * (1 + shp.damageLvl / 10f);
    }

    /// <summary>
    /// Order matters: UpdateAnimation can detect death and disable the component, and UpdateUI then
    /// draws that frame's final values.
    /// </summary>
    void Update() {

        Regenerate();

        // The timer drains only while both the progress object is shown and a target is held;
        // leaving the target resets it through OnTriggerExit.
        if (thieveTimer > 0) {
            if (thieveObj.activeInHierarchy == true && targObj != null) {
                thieveTimer -= Time.deltaTime * 3;
            }
        } else if (targObj != null)  {
            // Clearing targObj makes this branch run once per theft.
            // Survival's treasure points are only hidden, so a later hunt can show them again.
            targObj.SetActive(false);
            if (GameManager.Instance.gameMode == GameMode.Quest)
                Destroy(targObj, 0.1f);
            targObj = null;
            thieveObj.SetActive(false);
            isThieved = false;
            AddMoney(15);
            gc.PlaySound(11, 1);

            // A completed theft also refills health completely.
            healthCurrent = healthMaximum;

            if (GameManager.Instance.gameMode == GameMode.Quest)
                Mission.Progress(TaskType.Steal, 1);
            else {
                // Outside Quest mode a MissionManager must exist in the scene, or this throws.
                var mm = FindObjectOfType<MissionManager>();
                mm.Spaw();
                mm.arrow.SetActive(false);
                mm.needRun = false;
                mm.SaveMission();
            }
        } else {
            // After a theft the timer stays at or below zero with no target, so the next frame
            // lands here and rearms it to 8.
            thieveTimer = 8;
            thieveObj.SetActive(false);          
        }
        // isImmunity follows the timer; the restore below runs once, because it clears isImmunity
        // and is guarded by it.
        if (immunityTimer > 0)
        {
            immunityTimer -= Time.deltaTime;
            isImmunity = true;
           
        }
        else
        {
            if (isImmunity == true)
            {
                isImmunity = false;
                model.material = dif;
                smokeEffect.enableEmission = false;
            }

        }
        UpdateAnimation();
        UpdateUI();
    }
        
    void FixedUpdate() {
        
            UpdateMove();
    }

	public void AddMoney(int count) {
		FindObjectOfType<ShopManager>().money += count;
		LootDisplay.Instance.ShowAddedMoney(count);
	}

    void UpdateMove() {
        // Axes in [-1, 1] divided by 15 give at most about 0.067 per axis per step; nothing scales
        // by deltaTime, so speed follows the fixed-step rate (about 3.3 units per second at 50
        // steps per second).
        moveDirection = new Vector3(CrossPlatformInputManager.GetAxis("Horizontal"), 0, CrossPlatformInputManager.GetAxis("Vertical"))/15f;
        if (controller != null) {
            controller.Move(moveDirection);
        }else {
            // Without a CharacterController, movement is slowed to 30% while the current action is
            // "isAttack".
            if (animationsHelper.currentAction.name == "isAttack") {
                moveDirection *= 0.3f;
            }
            Move(moveDirection);
        }        
        // The fallback Move steps along the forward direction set on the previous step, so turning
        // lags movement by one step.
        if (moveDirection != Vector3.zero)
            transform.rotation = Quaternion.LookRotation(moveDirection);
    }
    
    /// <summary>
    /// Uses only the length of direction and moves along the current facing.
    /// </summary>
    void Move(Vector3 direction) {
        transform.position += transform.forward * direction.magnitude;
    }
    
    void UpdateUI() {
        healthBar.fillAmount = healthCurrent / healthMaximum;
        enegryBar.fillAmount = energyCurrent / energyMaximum;
        immunityBar.fillAmount = immunityTimer / 6f;
        thieveBar.fillAmount = thieveTimer / 8f;
        smokeAmountText.text = shp.smokeAmount.ToString();
        potionAmountText.text = shp.potionAmount.ToString();

        // Energy regenerates here at 2 per second, so it stops while the component is disabled;
        // the else branch clamps any overshoot back to the maximum.
        if (energyCurrent < energyMaximum)
            energyCurrent += Time.deltaTime * 2;
        else
            energyCurrent = energyMaximum;

		float a = 0;

		foreach (Armor arm in ArmorController.Instance.armor) {
			if (arm.CurrentItem.price > 0) {
				a += arm.CurrentItem.CurrentArmor;
			}
		}

		// Same formula as SetArmorBar, recomputed every frame: total armor 33 shows as 10.
		ArmorCurrent = a / 3.3f;
    }     
           

    /// <summary>
    /// Example: with a cost of 10, energy 12 attacks and leaves 2, while energy 8 does nothing.
    /// </summary>
    public void AttackF() {
        if (energyCurrent >= currentWeapon.enegryCount){
			atCol.btnAttack.interactable = false;
            attackTimer = currentWeapon.timeAttack;
            animationsHelper.SetTrigger("isAttack");
			energyCurrent -= currentWeapon.enegryCount;
        }            
    }
    
    /// <summary>
    /// Spends one smoke charge for 6 seconds of immunity, during which OnTriggerEnter ignores enemy
    /// weapons; the smoke object is removed after 8 seconds.
    /// </summary>
    public void throwSmoke(){
        if (isImmunity == false && shp.smokeAmount > 0){
            smokeEffect.enableEmission = true;
            model.material = invs;
            GameObject smokeObj = Instantiate(smoke, transform.position, Quaternion.identity) as GameObject;
            gc.PlaySound(4, 1);
            gc.PlaySound(5, 0.2f);
            Destroy(smokeObj, 8);
            animationsHelper.SetTrigger("isDrop");
            immunityTimer = 6f;
            shp.smokeAmount--;
            shp.SavePlayerPrefs();
        }		
    }
    
    /// <summary>
    /// Adds 0.5 health per second, only while alive and below the maximum.
    /// </summary>
    void Regenerate() {
        if (healthCurrent > 0 && healthCurrent < healthMaximum)
            healthCurrent += 0.5f * Time.deltaTime;
    }
    /// <summary>
    /// Requires a potion and missing health; the potion is spent as soon as the coroutine starts.
    /// </summary>
    public void drinkPotion() {
        if (shp.potionAmount > 0 && healthCurrent < healthMaximum){
            StartCoroutine(DrinkCoroutine());
            shp.potionAmount--;
            gc.PlaySound(9, 1);
            gc.PlaySound(10, 3);
            animationsHelper.SetTrigger("isDrink");
            shp.SavePlayerPrefs();
        }
    }
    IEnumerator DrinkCoroutine()
    {
        // Scaled time stops, so the loop below times itself with realtimeSinceStartup, and
        // Update's timers and regeneration freeze meanwhile.
        Time.timeScale = 0;
        UIController.Instance.HealthPackScreen(true);

        BlurOptimized blur  = Camera.main.GetComponent<BlurOptimized>();
        if (blur != null) {
            blur.enabled = true;
            blur.blurSize = 2;
        }

        // Heals half the maximum, capped: with a maximum of 100, 30 aims for 80 and 70 is capped
        // at 100.
        float targetHealth = healthCurrent + 50 * healthMaximum / 100;        
        if(targetHealth > healthMaximum) {
			targetHealth = healthMaximum;
        }

        float t = Time.realtimeSinceStartup + 3;
        while(t > Time.realtimeSinceStartup) {
            // The factor rises from 0 to 1 over three real seconds, and each frame lerps from the
            // already-updated health, so the bar climbs fast at first.
            healthCurrent = Mathf.Lerp(healthCurrent, targetHealth, 1- (t - Time.realtimeSinceStartup) / 3);
            UIController.Instance.HealthPackBar(healthCurrent/ healthMaximum);
            yield return 0;
        }

        if (blur != null)
            blur.enabled = false;

        UIController.Instance.HealthPackScreen(false);

        // Restores time scale to 1 whatever it was before the drink.
        Time.timeScale = 1;
        yield break;

    }
    void UpdateAnimation() {
        // Multiplying by 15 undoes the division in UpdateMove, giving the raw input magnitude (up
        // to about 1.41 diagonally).
        float speed = moveDirection.magnitude*15f;
        if (animationsHelper.animator != null)
            animationsHelper.animator.SetFloat("walk", speed);
        else {
            // Without an animator, magnitudes above 0.5 trigger "run", smaller non-zero ones
            // "walk", and zero "idle".
            if (speed > 0)
            {
                if (speed > 0.5f)
                    animationsHelper.SetTrigger("run");
                else
                    animationsHelper.SetTrigger("walk");
            }
            else
                animationsHelper.SetTrigger("idle");
        }
        // On death this shows the lose window, ends the timed "Game started" event on
        // LANRIDORFlurry.Instance and calls GBNHZshow.Instance.ShowNow.
        if (healthCurrent <= 0) {           
            loseWindow.SetActive(true);
            animationsHelper.SetBool("isDeath", true);          
            LANRIDORFlurry.Instance.pEndTimedEvent("Game started");
            GBNHZshow.Instance.ShowNow();
            // Disabling stops Update, so this death block runs once per death.
            enabled = false;
            // The stored preference is written back by NewLife; until then "difficulty" stays 1.
            difficulty = PlayerPrefs.GetInt("difficulty");
            PlayerPrefs.SetInt("difficulty", 1);
            
        } 
    }

    void DeathAds() {
        GBNHZshow.Instance.ShowNow();
    }

    /// <summary>
    /// Callers set weaponID first; this shows weapons[weaponID] and passes its weaponClass to the
    /// animator as "attackId".
    /// </summary>
    public void ChangeWeapon() {
        foreach (weaponInfo w in weapons) {
            w.gameObject.SetActive(false);
        }
        // Hidden separately because the other overload can make currentWeapon an object outside
        // weapons.
        currentWeapon.gameObject.SetActive(false);
        weapons[weaponID].gameObject.SetActive(true);        
        currentWeapon = weapons[weaponID];

        if (animationsHelper.animator != null)
            animationsHelper.animator.SetInteger("attackId", currentWeapon.weaponClass);
    }
    /// <summary>
    /// This overload shows the given weapon and makes it current, but does not change weaponID.
    /// </summary>
    public void ChangeWeapon(weaponInfo weapon)
    {
        foreach (weaponInfo w in weapons)
        {
            w.gameObject.SetActive(false);
        }
        currentWeapon.gameObject.SetActive(false);
        weapon.gameObject.SetActive(true);
        currentWeapon = weapon;

        if (animationsHelper.animator != null)
            animationsHelper.animator.SetInteger("attackId", currentWeapon.weaponClass);
    }
    public void NewLife() {
        // Revives with half the maximum health: a maximum of 160 gives 80.
        healthCurrent = 50 * healthMaximum / 100;
        loseWindow.SetActive(false);
        PlayerPrefs.SetInt("difficulty", difficulty);
        transform.position = startPos;
        transform.rotation = startRot;
        enabled = true;
    }
    

	/// <summary>
	/// Only the highest-priced armor item absorbs; ties keep the first, and items priced 0 are
	/// never chosen.
	/// </summary>
	public void ApplyDamage(int count) {

		Item maxArmor = null;
		float maxArmorValue = 0;

        foreach (Armor ar in ArmorController.Instance.armor) {
			if (ar.CurrentItem.price > maxArmorValue) {
				maxArmor = ar.CurrentItem;
				maxArmorValue = maxArmor.price;
			}
		}

        float armorCur = 0;
        if (maxArmor != null) {
            armorCur = maxArmor.absorbtion;

            // Example: a hit of 20 with absorbtion 0.25 takes 5 from the armor and 15 from health;
            // with no armor, all 20 hits health. absorbtion should stay within 0 to 1 for the
            // health loss to stay between zero and the full hit.
            maxArmor.CurrentArmor -= count * armorCur;
        }        
        healthCurrent -=(1 - armorCur) * count;
		SetArmorBar();
		
    }

	/// <summary>
	/// Called from Start and ApplyDamage so the bar reflects armor loss before the next UpdateUI.
	/// </summary>
	void SetArmorBar() {
		float a = 0;

		foreach (Armor arm in ArmorController.Instance.armor) {
			if (arm.CurrentItem.price > 0) {
				a += arm.CurrentItem.CurrentArmor;
			}
		}

		ArmorCurrent = a / 3.3f;
	}

    /// <summary>
    /// A weapon hit needs a botAttack and a BoxCollider on the collider and is skipped entirely
    /// while immune.
    /// </summary>
    void OnTriggerEnter (Collider coll) {
        if (coll.CompareTag("enemyWeapon")) {
            if (!isImmunity) {
                bloodPos = new Vector3(transform.position.x, transform.position.y + 1.25f, transform.position.z);
                GameObject bloodObj = Instantiate(blood, bloodPos, Quaternion.identity) as GameObject;
                Destroy(bloodObj, 5);
                ApplyDamage(coll.GetComponent<botAttack>().Damage);
                // Disabling the enemy's weapon collider stops the same collider from hitting again
                // until something re-enables it.
                coll.GetComponent<BoxCollider>().enabled = false;

				if (GamePrefabs.Instance.swordSound != null) {
					GamePrefabs.Instance.swordSource.PlayOneShot(GamePrefabs.Instance.swordSound);
				}
            }    
        }
        if (coll.CompareTag("targetPos")) {
            thieveObj.SetActive(true);
            targObj = coll.gameObject;
        }
        if (coll.CompareTag("door")) {
            Animator anim = coll.GetComponent<Animator>();
            if (anim != null)
                anim.SetBool("isOpen", true);
            if(gc != null)
            gc.PlaySound(2, 1);
        }
    }

    void OnTriggerExit (Collider coll) {
        if (coll.CompareTag("door")) {
            Animator anim = coll.GetComponent<Animator>();
            if (anim != null)
                anim.SetBool("isOpen", false);
            gc.PlaySound(2, 1);
        }
        if (coll.CompareTag ("targetPos")) {
            thieveObj.SetActive(false);
            targObj = null;
            // Leaving the target discards partial progress, so a new attempt starts from the full
            // 8.
            thieveTimer = 8;
        }
    }
}
