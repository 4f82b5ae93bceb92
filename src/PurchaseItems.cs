// The names are the store product ids; PurchaseManager reads the coin amount from them.
public enum PurchaseItems
{
	coin2,
	coin5,
	coin11,
	coin18,
	coin28,
	coin40,
	unlock
}
