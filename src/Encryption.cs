using System.Globalization;

public static class Encryption {

	static uint[] keys;

	public static void Initialize()
	{
		if(keys != null)
			return;
		uint seed = 0x5A17C3E9;
		uint[] k = new uint[10];
		for(int i = 0; i < 10; i++)
		{
			seed = unchecked(seed * 1103515245u + 12345u);
			k[i] = seed;
		}
		keys = k;
	}

	static uint Key(int keyIndex)
	{
		Initialize();
		return keys[((keyIndex - 1) % 10 + 10) % 10];
	}

	static uint Offset(int keyIndex)
	{
		return unchecked((uint)keyIndex * 2654435761u);
	}

	public static string encryptPointsSystem(int value, int keyIndex)
	{
		uint x = unchecked((uint)value ^ Key(keyIndex));
		x = unchecked(((x << 7) | (x >> 25)) + Offset(keyIndex));
		return x.ToString("X8", CultureInfo.InvariantCulture);
	}

	public static string decryptPointsSystem(string enc, int keyIndex)
	{
		uint x;
		if(enc == null || !uint.TryParse(enc.Trim(), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out x))
			return string.Empty;
		x = unchecked(x - Offset(keyIndex));
		x = (x >> 7) | (x << 25);
		return unchecked((int)(x ^ Key(keyIndex))).ToString(CultureInfo.InvariantCulture);
	}
}
