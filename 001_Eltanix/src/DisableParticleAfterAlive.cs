using UnityEngine;

/// <summary>
/// Hides the object, and optionally destroys it, once its particle systems have all stopped.
/// </summary>
public class DisableParticleAfterAlive : MonoBehaviour
{
	protected ParticleSystem currentParticle;
	protected ParticleSystem[] childPartciles;

	protected bool deactivating;

	public bool destroy;

	// Use this for initialization
	void Start () {
		currentParticle = GetComponent<ParticleSystem>();

		if(currentParticle != null)
		{
			// Children lookup includes the root system itself, as GetComponentsInChildren also
			// checks the same object.
			childPartciles = currentParticle.GetComponentsInChildren<ParticleSystem>();
		}
		else
		{
			childPartciles = gameObject.GetComponentsInChildren<ParticleSystem>();
		}

		deactivating = false;
	}

	public void Deactivate ()
	{
		//No need to call deactivate if we don't have any particle active renderer
		if(currentParticle != null || (childPartciles != null && childPartciles.Length > 0))
		{
			//Disable emitter
			if(currentParticle != null)
			{
				ParticleSystem.EmissionModule emitter = currentParticle.emission;
				//Disable particle emitter
				emitter.enabled = false;
			}
			for(int i = 0 ; i < childPartciles.Length; i++)
			{
				if(childPartciles[i] != null)
				{
					ParticleSystem.EmissionModule emitter = childPartciles[i].emission;
					//Disable particle emitter
					emitter.enabled = false;
				}
			}
			deactivating = true;
		}
	}

	void Update () 
	{
		//No need to call deactivate if we don't have any particle active renderer
		if(currentParticle != null || (childPartciles != null && childPartciles.Length > 0))
		{
			// Checked every frame, not only after Deactivate, so a finished one-shot effect hides
			// itself too.
			if(currentParticle != null && !currentParticle.IsAlive() && !childParticlesAreAlive()
				|| currentParticle == null && !childParticlesAreAlive())
			{
				Debug.Log("Destroying particle...");
				gameObject.SetActive(false);
				if(destroy)
					Destroy(gameObject);
			}
		}
	}

	private bool childParticlesAreAlive()
	{
		// True only if every child system is alive; one dead child makes the whole group count as
		// not alive.
		bool allAreAlive = true;

		for(int i = 0 ; i < childPartciles.Length; i++)
		{
			allAreAlive &= childPartciles[i].IsAlive();
		}

		return allAreAlive;
	}
}
