/*
 * Reads board texts from SettlementScene.Texts by their full path.
 */
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.UI.Data;
using Example;

namespace Tests
{
    /// <summary>
    /// What a board shows, read as the example prints it.
    /// </summary>
    public static class Shown
    {
        public static string Text(PanelReferences p_panel, string p_path)
        {
            // Single throws when no text, or more than one text, has this exact path.
            return SettlementScene.Texts(p_panel).Single(x => x.Path == p_path).Text.text;
        }

        public static List<string> Column(PanelReferences p_panel, string p_rowsPath, string p_column)
        {
            // Keeps the listed order of every text under the rows path whose last segment is the
            // column name.
            return SettlementScene.Texts(p_panel).Where(x => x.Path.StartsWith(p_rowsPath) && x.Path.EndsWith("/" + p_column)).Select(x => x.Text.text).ToList();
        }
    }
}
