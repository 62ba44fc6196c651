/*
 * Parses CSV text into a 2D string grid indexed as [column, row]. One regex per line splits the
 * fields, handling quoted fields and doubled quotes.
 */
using UnityEngine;
using System.Linq;
using System.Text.RegularExpressions;

public class CSVReader
{
    public static string[,] SplitCsvGrid(string csvText)
    {
        // Lines are split on the platform newline. A first pass finds the widest row so the grid
        // is wide enough for every line.
        string[] lines = Regex.Split(csvText, System.Environment.NewLine);

        int width = 0;

        for (int i = 0; i < lines.Length; i++)
        {
            string[] row = SplitCsvLine(lines[i]);

            width = Mathf.Max(width, row.Length);
        }

        // The height is the line count plus one, so the last row stays null, and cells past the
        // end of a short row stay null too.
        string[,] outputGrid = new string[width, lines.Length + 1];
        for (int i = 0; i < lines.Length; i++)
        {

            string[] row = SplitCsvLine(lines[i]);

            for (int j = 0; j < row.Length; j++)
            {

                outputGrid[j, i] = row[j];

                outputGrid[j, i] = outputGrid[j, i].Replace("\"\"", "\"");
            }
        }

        return outputGrid;
    }

    public static string[] SplitCsvLine(string line)
    {
        // Each match is one field: an empty field before a comma, a quoted field with its quotes
        // stripped, or an unquoted run of characters. With ExplicitCapture, the named group x
        // becomes group 1.
        return (from Match m in Regex.Matches(line,
    @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
    RegexOptions.ExplicitCapture)
                select m.Groups[1].Value).ToArray();
    }
}
