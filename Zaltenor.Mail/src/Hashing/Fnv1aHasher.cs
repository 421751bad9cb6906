/*
 * Hashes a string with 32-bit FNV-1a over its UTF-16 chars, and a null string yields 0.
 */
#nullable disable
namespace Hashing;

internal sealed class Fnv1aHasher
{
	internal static uint ComputeHash(string text)
	{
		uint hash = 0u;
		if (text != null)
		{
			hash = 2166136261u;
			int lastIndex = checked(text.Length - 1);
			int index = 0;
			while (true)
			{
				if (index > lastIndex)
				{
					break;
				}
				// Unchecked lets the prime multiply wrap modulo 2^32.
				hash = unchecked((text[index] ^ hash) * 16777619u);
				checked
				{
					index++;
				}
			}
		}
		return hash;
	}
}
