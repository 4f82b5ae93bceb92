/*
 * Keeps health clamped to 0..MaxHealth. Each time it is set, Bar's x scale tweens toward
 * health/maxHealth, and if a label exists its number counts from the old value to the new one.
 * Start fills health to the maximum.
 */
using UnityEngine;

/// <summary>
/// HealthBarに表示する情報のControler
/// </summary>
public class HealthBar: MonoBehaviour {

	[SerializeField]
	Transform Bar;

	[SerializeField]
	Label label;

	[SerializeField]
	float health;

	[SerializeField]
	float Speed = 10f;

	[SerializeField]
	float maxHealth = 100;

	public float MaxHealth {
		get { return maxHealth; }
		set { maxHealth = Mathf.Clamp( value, 1, int.MaxValue ); }
	}

	public float Health {
		get { return health; }
		set {
			// The previous value is kept so the text tween counts from it rather than from the new
			// health.
			var beforeHealth = health;
			health = Mathf.Clamp( value, 0, maxHealth );
			
			iTween.ValueTo( gameObject, iTween.Hash(
				"from",Bar.localScale,
				"to", new Vector3(health/maxHealth,1,1),
				"onupdate","OnHealthUpdate",
				"speed",Speed
				) );

			if( label != null ) {
				iTween.ValueTo( gameObject, iTween.Hash(
					"from",beforeHealth,
					"to", health,
					"onupdate","OnHealthTextUpdate",
					"speed",Speed
				) );
			}
		}
	}

	void Start() {
		Health = maxHealth;
	}

	private void OnHealthUpdate( Vector3 scale ) {
		Bar.localScale = scale;
	}
	private void OnHealthTextUpdate( float h ) {
		// The tweened float is truncated, so 99.7 shows as 99 next to maxHealth.
		label.Text = ( ( int )h ).ToString() + "/" + maxHealth;
	}
}
