/*
 * On completion, tweens the light's intensity from From to To over time seconds, and OnValueUpdate
 * applies each tweened value.
 */
using UnityEngine;
using System.Linq;
public class LightOnOffEventItem : TouchEventItem {
    public Light light;
    public float From;
    public float To;
    public float time;
    public bool Excuteable;
    public override void Complete() {
 base.Complete();
 iTween.ValueTo(gameObject, iTween.Hash ("from", From, "to", To, "time", time, "onupdate", "OnValueUpdate"));
    }
    void OnValueUpdate(float l) {
 this.light.intensity = l;
    }
}
