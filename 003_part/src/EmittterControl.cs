/*
 * Each frame moves this object to a random entry of Zrodla, pushed 3 units further in z, and emits
 * from the ParticleEmitter found in Start.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EmittterControl : MonoBehaviour
{
	public GameObject[] Zrodla;

	private ParticleEmitter emiter;

	public EmittterControl()
	{
	}

	public virtual void Start()
	{
		this.emiter = (ParticleEmitter)this.GetComponent("ParticleEmitter");
		return;
	}

	public virtual void Update()
	{
		// The integer Range excludes the upper bound, so num is a valid index, but Zrodla must not
		// be empty.
		int num = UnityEngine.Random.Range(0, Extensions.get_length(this.Zrodla));
		this.transform.position = this.Zrodla[num].transform.position;
		float single = this.transform.position.z + 3f;
		Vector3 vector3 = this.transform.position;
		vector3.z = single;
		this.transform.position = vector3;
		this.emiter.Emit();
		return;
	}
}
