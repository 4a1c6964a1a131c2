// Stand-in for ArabicSupport's ArabicFixer: text meshes draw letters one by one from left to right,
// so Arabic text is turned into its joined contextual forms (Unicode's Arabic Presentation
// Forms-B, U+FE70-U+FEFF, with the lam-alef ligatures) and each line is put in right-to-left
// order. Latin words and numbers keep their own order; text without Arabic comes back unchanged.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		const char Lam = '\u0644', Tatweel = '\u0640';
		// The isolated form of each letter from U+0621 to U+064A ('\0': not a letter); the final,
		// initial and medial forms follow it in the table.
		const string Isolated =
			"\uFE80\uFE81\uFE83\uFE85\uFE87\uFE89\uFE8D\uFE8F\uFE93\uFE95\uFE99\uFE9D\uFEA1\uFEA5\uFEA9\uFEAB" +
			"\uFEAD\uFEAF\uFEB1\uFEB5\uFEB9\uFEBD\uFEC1\uFEC5\uFEC9\uFECD\0\0\0\0\0\0" +
			"\uFED1\uFED5\uFED9\uFEDD\uFEE1\uFEE5\uFEE9\uFEED\uFEEF\uFEF1";
		// Letters that join only to the letter before them (alef and its variants, dal, thal, reh,
		// zain, waw and waw with hamza, teh marbuta, alef maksura); hamza joins neither side.
		const string RightJoining = "\u0622\u0623\u0624\u0625\u0627\u0629\u062F\u0630\u0631\u0632\u0648\u0649";
		const char Hamza = '\u0621';
		// Lam followed by these alefs makes one ligature (isolated form; the final form follows).
		const string LamAlefs = "\u0622\u0623\u0625\u0627", LamAlefForms = "\uFEF5\uFEF7\uFEF9\uFEFB";
		const string Mirrored = "()[]{}<>";

		public static string Fix(string str) { return Fix(str, false, true); }

		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
		{
			if (string.IsNullOrEmpty(str)) return str;
			string[] lines = str.Split('\n');
			for (int i = 0; i < lines.Length; i++)
				if (HasArabic(lines[i])) lines[i] = Reorder(Shape(lines[i], showTashkeel, useHinduNumbers));
			return string.Join("\n", lines);
		}

		static bool HasArabic(string line)
		{
			foreach (char c in line)
				if (Direction(c) == 'R') return true;
			return false;
		}

		static bool IsMark(char c) { return (c >= '\u064B' && c <= '\u065F') || c == '\u0670'; }
		static bool IsLetter(char c) { return c == Tatweel || (c >= '\u0621' && c <= '\u064A' && Isolated[c - 0x621] != '\0'); }
		/// <summary>Can join the letter before it.</summary>
		static bool JoinsBefore(char c) { return IsLetter(c) && c != Hamza; }
		/// <summary>Can join the letter after it.</summary>
		static bool JoinsAfter(char c) { return JoinsBefore(c) && RightJoining.IndexOf(c) < 0; }

		/// <summary>The index of the next character that is not a mark, from i on in the given step; -1 at the edge.</summary>
		static int Skip(string s, int i, int step)
		{
			while (i >= 0 && i < s.Length && IsMark(s[i])) i += step;
			return i >= 0 && i < s.Length ? i : -1;
		}

		static string Shape(string line, bool showTashkeel, bool useHinduNumbers)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (IsMark(c)) { if (showTashkeel) sb.Append(c); continue; }
				if (c >= '0' && c <= '9' && useHinduNumbers) { sb.Append((char)('\u0660' + (c - '0'))); continue; }
				if (!IsLetter(c) || c == Tatweel) { sb.Append(c); continue; }
				int prev = Skip(line, i - 1, -1), next = Skip(line, i + 1, 1);
				bool joinPrev = prev >= 0 && JoinsAfter(line[prev]) && JoinsBefore(c);
				if (c == Lam && next >= 0 && LamAlefs.IndexOf(line[next]) >= 0)
				{
					sb.Append((char)(LamAlefForms[LamAlefs.IndexOf(line[next])] + (joinPrev ? 1 : 0)));
					for (int j = i + 1; j < next; j++) if (showTashkeel) sb.Append(line[j]);
					i = next;
					continue;
				}
				bool joinNext = next >= 0 && JoinsAfter(c) && JoinsBefore(line[next]);
				// Forms follow the isolated one: final, initial, medial.
				int form = joinPrev ? (joinNext ? 3 : 1) : (joinNext ? 2 : 0);
				sb.Append((char)(Isolated[c - 0x621] + form));
			}
			return sb.ToString();
		}

		/// <summary>'R' for Arabic, 'L' for Latin letters and for digits, 'N' for the rest
		/// (spaces, punctuation), 'M' for a mark that goes with the letter before it.</summary>
		static char Direction(char c)
		{
			if (IsMark(c)) return 'M';
			if ((c >= '\u0660' && c <= '\u0669') || (c >= '\u06F0' && c <= '\u06F9')) return 'L';
			if ((c >= '\u0600' && c <= '\u06FF') || (c >= '\uFB50' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF')) return 'R';
			return char.IsLetterOrDigit(c) ? 'L' : 'N';
		}

		/// <summary>Puts a line in right-to-left order: the runs of the line in reverse, an Arabic run
		/// itself reversed letter by letter (marks stay after their letter), a Latin or number run
		/// as it is. Spaces and punctuation between two Latin runs belong to them, else to the Arabic.</summary>
		static string Reorder(string line)
		{
			char[] dir = new char[line.Length];
			for (int i = 0; i < line.Length; i++)
			{
				dir[i] = Direction(line[i]);
				if (dir[i] == 'M') dir[i] = i > 0 ? dir[i - 1] : 'R';
			}
			for (int i = 0; i < line.Length; i++)
			{
				if (dir[i] != 'N') continue;
				int end = i;
				while (end < line.Length && dir[end] == 'N') end++;
				char resolved = i > 0 && dir[i - 1] == 'L' && end < line.Length && dir[end] == 'L' ? 'L' : 'R';
				for (int j = i; j < end; j++) dir[j] = resolved;
				i = end - 1;
			}
			List<string> runs = new List<string>();
			for (int i = 0; i < line.Length; )
			{
				int end = i;
				while (end < line.Length && dir[end] == dir[i]) end++;
				string run = line.Substring(i, end - i);
				runs.Add(dir[i] == 'L' ? run : ReverseLetters(run));
				i = end;
			}
			runs.Reverse();
			return string.Concat(runs);
		}

		static string ReverseLetters(string run)
		{
			List<string> letters = new List<string>();
			foreach (char c in run)
			{
				if (IsMark(c) && letters.Count > 0) { letters[letters.Count - 1] += c; continue; }
				int m = Mirrored.IndexOf(c);
				letters.Add((m < 0 ? c : Mirrored[m ^ 1]).ToString());
			}
			letters.Reverse();
			return string.Concat(letters);
		}
	}
}
