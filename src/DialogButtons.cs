// The button set passed to MessageDialog.Show (OK, YesNo) and the result given to its Callback (OK, Yes, No).
public enum DialogButtons
{
	OK,
	Yes,
	No,
	YesNo
}
