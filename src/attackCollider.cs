/*
 * Public handlers for the weapon's attack: opening and closing the attack box together with the
 * player's fightNearby object, re-enabling the attack button, toggling the potion, syncing
 * animation layers and playing sounds through the player's gc.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class attackCollider : MonoBehaviour
{

		public playerControl pl;
		BoxCollider attackBox; 
		public GameObject potion;
		public Button btnAttack;
		bool visPot;

		Animator animator;
		// Use this for initialization
		void Start ()
		{
				attackBox = GetComponent<BoxCollider> ();
				animator = GetComponent<Animator> ();
		}

		// Update is called once per frame
		void Update ()
		{
		
		}
		//метод для синхронизации анимации оружия с анимацией персонажа

		public void Syns ()
		{
				
				if (animator != null) {

						// Copies layer 0's walk progress to layer 1, so both layers play walk at
						// the same normalized time.
						if (animator.GetCurrentAnimatorStateInfo (0).IsName ("walk")) {
				animator.Play ("walk", 1, GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime);
			}
		}
	}
		public void SetPotion ()
		{
				// visPot starts false, so the first call shows the potion and each call after that
				// flips it.
				potion.SetActive (!visPot);
				visPot = !visPot;
		}

		public void FootStep()
		{
			// Range(0,100) yields 0 to 99, so values 0 to 5 play sound 1 on about 6% of steps.
			if (UnityEngine.Random.Range(0,100)<6)
				pl.gc.PlaySound(1,1.5f);
			else
				pl.gc.PlaySound(0,1f);
		}

		public void endAttack()
		{
				btnAttack.interactable = true;
		}

		public void setCilliderEnable ()
		{
				attackBox.enabled = true;
				pl.fightNearby.SetActive (true);

			// Sound 3 plays each time the attack box opens.
			pl.gc.PlaySound (3, 2.5f);
		}

		public void setCilliderDisable ()
		{
				pl.fightNearby.SetActive (false);
				attackBox.enabled = false;
		}
		
}
