using UnityEngine;

// Drives the Animator of a special (spinning) gun: bools "Fire" and "Reload" follow the state.
public class SpecialGunAnimScript : MonoBehaviour
{
	public enum GunState { Fire, Stop, Reload }

	public GunState state = GunState.Stop;

	public void playAnim (GunState newState)
	{
		state = newState;
		Animator animator = GetComponent<Animator>();
		animator.SetBool("Fire", newState == GunState.Fire);
		animator.SetBool("Reload", newState == GunState.Reload);
	}
}
