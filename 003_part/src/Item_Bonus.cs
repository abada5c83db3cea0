/*
 * Implements a clickable bonus item. Start freezes its particles and idle animation. After
 * ActivateBonus, each left click raycasts from the mouse and sends onButton to every object hit.
 * The first onButton plays effects and sends giveBonus to the main camera's object. Two seconds
 * later the item starts sinking, and it is destroyed six seconds after that.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[AddComponentMenu("Wlasciwosci itemow/Bonus")]
[Serializable]
public class Item_Bonus : MonoBehaviour
{
	public ParticleEmitter BombelkiBonus;

	private int bonus_active;

	private int bonus_gaved;

	private Animation anim;

	private float move_down;

	public Item_Bonus()
	{
	}

	public virtual IEnumerator onButton()
	{
		// bonus_gaved makes repeated clicks grant the bonus only once.
		if (this.bonus_gaved == 0)
		{
			this.bonus_gaved = 1;
			this.BombelkiBonus.emit = true;
			Camera.main.SendMessage("giveBonus");
			this.anim["idle"].speed = 1f;
			yield return new WaitForSeconds(2f);
			// Update adds this every frame, so the item drops 0.11 units per frame.
			this.move_down = -0.11f;
			UnityEngine.Object.Destroy(this.gameObject, 6f);
		}
	}

	public virtual void Start()
	{
		this.BombelkiBonus.emit = false;
		this.bonus_gaved = 0;
		this.bonus_active = 0;
		this.anim = (Animation)base.gameObject.GetComponentInChildren(typeof(Animation));
		this.anim["idle"].speed = 0f;
		this.move_down = 0f;
	}

	public virtual void Update()
	{
		if (this.bonus_active > 0 && Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			RaycastHit[] raycastHitArray = Physics.RaycastAll(ray);
			int num1 = 0;
			while (num1 < Extensions.get_length(raycastHitArray))
			{
				checked
				{
					RaycastHit raycastHit1 = raycastHitArray[num1];
					// If several items are active, each hit object gets onButton once per active
					// item, and bonus_gaved absorbs the repeats.
					raycastHit1.collider.gameObject.SendMessage("onButton", SendMessageOptions.DontRequireReceiver);
					num1 = num1 + 1;
				}
			}
		}
		float single = this.transform.position.y + this.move_down;
		Vector3 vector31 = this.transform.position;
		vector31.y = single;
		this.transform.position = vector31;
	}

	public virtual void ActivateBonus()
	{
		this.bonus_active = 1;
		return;
	}
}
