// Stand-in for the Myevan.Korean script: picks each Korean particle written as "을(를)" / "(으)로" by the word before it.
using System.Text;

namespace Myevan
{
	public static class Korean
	{
		// particle after a final consonant, particle after a vowel
		static readonly string[,] s_Pairs = { { "을", "를" }, { "이", "가" }, { "은", "는" }, { "과", "와" }, { "으로", "로" } };

		// The final consonant (jongseong) index of the last sound written so far: 0 for none, -1 when it cannot be told.
		// NGUI colour tags such as "[-]" or "[ff0000]" are skipped.
		static int FinalBefore(StringBuilder sb)
		{
			int i = sb.Length - 1;
			while (i >= 0 && sb[i] == ']')
			{
				int open = i;
				while (open >= 0 && sb[open] != '[') open--;
				if (open < 0) return -1;
				i = open - 1;
			}
			if (i < 0) return -1;
			char c = sb[i];
			if (c >= '\uAC00' && c <= '\uD7A3') return (c - 0xAC00) % 28;
			// digits as read in Sino-Korean: 영 일 이 삼 사 오 육 칠 팔 구
			if (c >= '0' && c <= '9') return new[] { 21, 8, 0, 16, 0, 0, 1, 8, 8, 0 }[c - '0'];
			return -1;
		}

		public static string ReplaceJosa(string text)
		{
			if (string.IsNullOrEmpty(text)) return text;
			var sb = new StringBuilder(text.Length);
			for (int i = 0; i < text.Length; )
			{
				int len = 0, pair = -1;
				for (int p = 0; p < s_Pairs.GetLength(0) && pair < 0; p++)
				{
					string withFinal = s_Pairs[p, 0], without = s_Pairs[p, 1];
					foreach (string form in p == 4 ? new[] { "(으)로" } : new[] { withFinal + "(" + without + ")", without + "(" + withFinal + ")" })
						if (string.CompareOrdinal(text, i, form, 0, form.Length) == 0) { pair = p; len = form.Length; break; }
				}
				int final = pair < 0 ? -1 : FinalBefore(sb);
				if (final < 0) { sb.Append(text, i, len > 0 ? len : 1); i += len > 0 ? len : 1; continue; }
				// before 로, a final ㄹ (index 8) counts as no final consonant
				bool hasFinal = final != 0 && !(pair == 4 && final == 8);
				sb.Append(s_Pairs[pair, hasFinal ? 0 : 1]);
				i += len;
			}
			return sb.ToString();
		}
	}
}
