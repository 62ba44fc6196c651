using UnityEngine;

/// <summary>
/// Texts by key from Resources/Localization.csv: a header row of "key" and one column a language,
/// named as SystemLanguage names it; English stands in for a language with no column.
/// </summary>
public class LocalizationService : MonoSingleton<LocalizationService>
{
    string[,] grid;

    void Awake()
    {
        grid = CSVReader.SplitCsvGrid(Resources.Load<TextAsset>("Localization").text);
    }

    public string GetTextByKey(string key)
    {
        int column = Column(Application.systemLanguage.ToString());
        if (column < 0)
            column = Column(SystemLanguage.English.ToString());
        for (int row = 1; row < grid.GetLength(1); row++)
        {
            if (grid[0, row] == key)
                return grid[column, row];
        }
        return key;
    }

    int Column(string language)
    {
        for (int column = 1; column < grid.GetLength(0); column++)
        {
            if (grid[column, 0] == language)
                return column;
        }
        return -1;
    }
}
