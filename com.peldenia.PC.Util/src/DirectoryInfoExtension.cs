/*
 * Lists every file under the directory and keeps those whose lowercased name the regex matches, so
 * patterns should be written in lower case.
 */
namespace com.peldenia.PC.Util {
	using System;
	using System.IO;
	using System.Linq;
	using System.Text.RegularExpressions;

	public static class DirectoryInfoExtension {
		public static FileInfo[] GetFiles(this DirectoryInfo dir, Regex matchExpression, SearchOption searchOption) {
            return dir.GetFiles("*", searchOption)
				.Where(fi => matchExpression.IsMatch(fi.Name.ToLower()))
				.ToArray();
		}
	}
}
