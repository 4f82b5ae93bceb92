/*
 * A coin pickup that uses CoinTouchEventItem's completion unchanged.
 */
using UnityEngine;
// coin
public class S1CoinTouchEventItem : CoinTouchEventItem {
    public override void Complete() {
 base.Complete();
    }
}
