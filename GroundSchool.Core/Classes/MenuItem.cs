/*
 * Declares the menu actions and target platforms and parses the published menu list into MenuItem
 * objects. GetItemsFromString reads one item a line and keeps only lines whose action names a
 * MenuAction. It takes the platforms from the fourth field, or every platform when that field is
 * absent or empty. Null text gives no items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GroundSchool.Core
{
    public enum MenuAction
    {
        PREPARE_FOR_TEST,
        LIBRARY,
        CALCULATOR
    }

    public enum TargetPlatform
    {
        WIN,
        ANDROID
    }
}

namespace GroundSchool.Core.Classes
{
    /// <summary>
    /// A main-menu entry published with the content: ICON|LABEL|ACTION[|PLATFORMS], one a line.
    /// </summary>
    public class MenuItem
    {
        private const string ActionSuffix = "_ACTION";

        public string IconConstantName { get; set; }

        public string LabelConstantName { get; set; }

        public MenuAction Action { get; set; }

        public TargetPlatform[] Platforms { get; set; }

        public static IEnumerable<MenuItem> GetItemsFromString(string text)
        {
            var items = new List<MenuItem>();
            foreach (var line in (text ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = line.Split('|');
                // The third field must end in _ACTION; the suffix is cut off, so LIBRARY_ACTION
                // gives LIBRARY. Lines with fewer than three fields leave action null, and
                // TryParse then fails.
                var action = parts.Length > 2 && parts[2].EndsWith(ActionSuffix)
                    ? parts[2].Substring(0, parts[2].Length - ActionSuffix.Length)
                    : null;
                // TryParse here is case-sensitive, so library_ACTION is skipped like any unknown
                // action.
                if (!Enum.TryParse(action, out MenuAction menuAction))
                {
                    continue;
                }

                items.Add(new MenuItem
                {
                    IconConstantName = parts[0],
                    LabelConstantName = parts[1],
                    Action = menuAction,
                    Platforms = parts.Length > 3 && parts[3].Length > 0
                        ? parts[3].Split(',').Select(p => (TargetPlatform)Enum.Parse(typeof(TargetPlatform), p.Trim())).ToArray()
                        : (TargetPlatform[])Enum.GetValues(typeof(TargetPlatform))
                });
            }

            return items;
        }
    }
}
