using System.Globalization;

// Keeps the value only as text with each digit d written as (char)('b'+d), so "cb" is 10 and "-d" is -2.
public class EncryptedInt
{
	string encrypted;

	public EncryptedInt (string encrypted)
	{
		this.encrypted = encrypted;
	}

	public string EncryptedValue { get { return encrypted; } }

	public int Value
	{
		get
		{
			var s = (encrypted ?? string.Empty).ToCharArray ();
			for (int i = 0; i < s.Length; i++)
			{
				if (s [i] == '-')
					continue;
				if (s [i] < 'b' || s [i] > 'k')
					return 0;
				s [i] = (char)(s [i] - 'b' + '0');
			}
			int v;
			return int.TryParse (new string (s), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out v) ? v : 0;
		}
		set
		{
			var s = value.ToString (CultureInfo.InvariantCulture).ToCharArray ();
			for (int i = 0; i < s.Length; i++)
				if (s [i] != '-')
					s [i] = (char)(s [i] - '0' + 'b');
			encrypted = new string (s);
		}
	}
}
