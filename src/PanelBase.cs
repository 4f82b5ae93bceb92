/*
 * Base for input-handling panels that carry a fade Status.
 */
using UnityEngine;

public abstract class PanelBase : InputMonoBehaviour
{
	public enum PanelStatus { Hided, Showing, Showed, Hideing }

	public PanelStatus Status { get; protected set; }
}
