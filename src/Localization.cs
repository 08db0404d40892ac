/*
 * Fills LocalizationManager's per-language tables from one tab-separated text. Each column after
 * the first becomes a dictionary from the first cell of each later row to that row's cell in the
 * column. The dictionary then goes to the manager field named by the column's header code.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Galnedor
{
    /// <summary>
    /// The active language code and the string tables, read from Resources/Localization.txt: a
    /// tab-separated header "key" and the language codes, then a row a key.
    /// </summary>
    public static class Localization
    {
        public static string Language;

        public static void LoadAllLocalization()
        {
            // Dropping "\r" lets CRLF files parse. A trailing newline leaves an empty last row,
            // which splits into one cell and so is skipped below.
            string[] rows = Resources.Load<TextAsset>("Localization").text.Replace("\r", "").Split('\n');
            string[] header = rows[0].Split('\t');
            LocalizationManager manager = LocalizationManager.instance;

            for (int column = 1; column < header.Length; column++)
            {
                Dictionary<string, string> table = new Dictionary<string, string>();
                for (int row = 1; row < rows.Length; row++)
                {
                    string[] cells = rows[row].Split('\t');
                    // A row too short for this column leaves its key out of that language's table
                    // rather than giving it an empty text.
                    if (cells.Length > column)
                    {
                        // A key repeated in a later row overwrites the earlier text.
                        table[cells[0]] = cells[column];
                    }
                }

                // Headers other than the five codes are ignored, and a language with no column
                // keeps whatever table its field already held.
                switch (header[column])
                {
                    case "tr":
                        manager.trText = table;
                        break;
                    case "en":
                        manager.enText = table;
                        break;
                    case "de":
                        manager.deText = table;
                        break;
                    case "fr":
                        manager.frText = table;
                        break;
                    case "es":
                        manager.esText = table;
                        break;
                }
            }
        }
    }
}
