// Each name is the text key in Resources/Strings.json.
public enum Strings
{
	AppName,
	GooglePlay,
	SNSMessage,
	Store,
	Tutorial_s1Insideroom,
	coin_count,
	coin_unlock_puzzle,
	desc_s2puzzle,
	do_you_go_title,
	do_you_unlock_puzzle,
	map,
	msg_buy_coin,
	msg_newgame,
	text_s2_girlvoice
}
