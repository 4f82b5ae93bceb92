/*
 * Plays a click sound and sends a message to Receiver when the button is clicked. The message name
 * is Method, or the object's name when Method is empty. Receiver falls back to the sender, and
 * GetParameter supplies the argument.
 */
using UnityEngine;
using System;

public class Button : ButtonBase {

	public GameObject Receiver;
	public string Method;

	public string Sound;

	public virtual void Start() {
		if( string.IsNullOrEmpty( Method ) ) {
			Method = gameObject.name;
		}
	}

	public override void OnClick( GameObject sender ) {
		if( Receiver == null ) {
			Receiver = sender;
		}

		if( !string.IsNullOrEmpty( Sound ) ) {
			if(Sound!="None") {
				// Sound must exactly name a Sounds member or Enum.Parse throws; "None" plays
				// nothing, and an empty value plays se_btn.
				GameManager.Sound.PlaySE( ( Sounds )Enum.Parse( typeof( Sounds ), Sound ) );
			}
		} else 
			GameManager.Sound.PlaySE (Sounds.se_btn);

		Receiver.SendMessage( string.IsNullOrEmpty(Method) ? gameObject.name : Method, GetParameter( null ) );
	}

	protected virtual object GetParameter( string parameter ) {
		if( string.IsNullOrEmpty( parameter ) ) {
			return this;
		}
		return parameter;
	}
}
