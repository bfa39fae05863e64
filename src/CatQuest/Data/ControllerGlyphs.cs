/*
 * Resolves which controller button sprite to show for a Rewired action on a given platform,
 * alongside static helpers for escaping CSV cells and inserting non-breaking spaces.
 * GetGlyphForPlatform picks a joystick Guid from one of the serialized hardware maps on its first
 * call and loads that joystick's World and UI maps. Each later call looks up the element bound to
 * the action in one of those maps. It then hands the element id and axis range to GetGlyph, which
 * finds the entry in controllers whose hardware map has that Guid. That entry picks the sprite
 * from its glyph list. Guids of hardware maps are memoised in a static cache shared by every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rewired;
using Rewired.Data.Mapping;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CatQuest.Data
{
    [CreateAssetMenu(menuName = "CatQuest/Data/Databases/ControllerGlyphs",
        fileName = "Assets/Resources/ControllerGlyphs")]
    public class ControllerGlyphs : SingletonScriptableObject<ControllerGlyphs>
    {
        /// <summary>
        /// Only used for their Guid: InitializePlatform picks one of these four by platform to
        /// choose which joystick's maps and glyph set to use.
        /// </summary>
        [SerializeField] public HardwareJoystickMap PS4ControllerMap;

        [SerializeField] public HardwareJoystickMap XboxControllerMap;

        [SerializeField] public HardwareJoystickMap SwitchControllerMap;

        [SerializeField] public HardwareJoystickMap MfiControllerMap;

        [Serializable]
        private class ControllerEntry
        {
            public HardwareJoystickMap joystick;
            /// <summary>
            /// Searched in order by ControllerEntry.GetGlyph, so if two entries share an element id
            /// only the first is ever used.
            /// </summary>
            [ListDrawerSettings(NumberOfItemsPerPage = 50)] public GlyphEntry[] glyphs;

            /// <summary>
            /// Reads through the static guid cache, so joystick must be non-null here; the outer
            /// GetGlyph skips entries without a joystick before touching this.
            /// </summary>
            public Guid Guid => GetGuidFromCache(joystick);

            /// <summary>
            /// Returns the result of the first non-null entry whose id matches, even when that
            /// result is null; a later entry with the same id is never reached. A null glyph array
            /// yields null.
            /// </summary>
            public Sprite GetGlyph(int elementIdentifierId, AxisRange axisRange)
            {
                if (glyphs == null) return null;
                for (int i = 0; i < glyphs.Length; i++)
                {
                    if (glyphs[i] == null) continue;
                    if (glyphs[i].elementIdentifierId != elementIdentifierId) continue;
                    return glyphs[i].GetGlyph(axisRange);
                }

                return null;
            }
        }

        /// <summary>
        /// Scanned in order by GetGlyph; the first entry whose hardware map Guid matches wins.
        /// </summary>
        [TableList, SerializeField]
        private ControllerEntry[] controllers;

        [SerializeField] private int[] MFIElementIDs;
        [SerializeField] private int[] PS4ElementIDs;
        [SerializeField] private int[] XboxElementIDs;

        [Serializable]
        private class GlyphEntry
        {
            public int elementIdentifierId;
            public string elementIdentifierName;
            public Sprite glyph;
            public Sprite glyphPos;
            public Sprite glyphNeg;

            /// <summary>
            /// Half-axis ranges fall back to the full glyph when no dedicated sprite is set; e.g.
            /// Negative with glyphNeg unassigned returns glyph. Any other range value returns null.
            /// </summary>
            public Sprite GetGlyph(AxisRange axisRange)
            {
                switch (axisRange)
                {
                    case AxisRange.Full:
                        return glyph;
                    case AxisRange.Positive:
                        return glyphPos != null ? glyphPos : glyph;
                    case AxisRange.Negative:
                        return glyphNeg != null ? glyphNeg : glyph;
                }

                return null;
            }
        }


        private static readonly string DS4ControllerName = "DUALSHOCK 4 Wireless Controller";
        private static readonly string XboxOneControllerName = "Xbox Wireless Controller";

        public Sprite WASDSprite;
        public Sprite keySprite;
        public Sprite keySpriteLong;
        public Sprite lmbSprite;
        public Sprite rmbSprite;
        public Sprite wmbSprite;
        public Sprite wmbUpSprite;
        public Sprite wmbDownSprite;
        public Sprite keySpriteEmpty;
        public Sprite keyInaccessibleSprite;
        public Sprite KeyLeftArrowSprite;
        public Sprite KeyRightArrowSprite;
        public Sprite KeyUpArrowSprite;
        public Sprite KeyDownArrowSprite;

        /// <summary>
        /// Set once by InitializePlatform; after that the platform argument of GetGlyphForPlatform
        /// no longer changes the Guid or maps in use.
        /// </summary>
        private bool isInitialized;

        private Guid joystickGuid;
        private JoystickMap worldJoystickMap;
        private JoystickMap uiJoystickMap;

        public ControllerGlyphs()
        {

        }

        /// <summary>
        /// Platforms not listed in the switch leave joystickGuid unchanged.
        /// </summary>
        private void InitializePlatform(Platform platform)
        {
            switch (platform)
            {
                case Platform.PS4:
                    joystickGuid = PS4ControllerMap.Guid;
                    break;
                case Platform.XboxOne:
                    joystickGuid = XboxControllerMap.Guid;
                    break;
                case Platform.Switch:
                    joystickGuid = SwitchControllerMap.Guid;
                    break;
                case Platform.iOS:
                case Platform.tvOS:
                    joystickGuid = MfiControllerMap.Guid;
                    break;
                case Platform.Android:
                    joystickGuid = Guid.Empty;
                    break;
            }

            // Both maps come from the same joystick Guid and layout 0, one per action category, so
            // GetGlyphForPlatform can choose by the action's category.
            worldJoystickMap = ReInput.mapping.GetJoystickMapInstance(joystickGuid, RewiredConsts.Category.World, 0);
            uiJoystickMap = ReInput.mapping.GetJoystickMapInstance(joystickGuid, RewiredConsts.Category.UI, 0);
            isInitialized = true;
        }

        /// <summary>
        /// Returns null when the action has no element bound in the selected map, or when no glyph
        /// is configured for that element.
        /// </summary>
        public Sprite GetGlyphForPlatform(Platform platform, int actionId, Controller controller)
        {
            if (!isInitialized) InitializePlatform(platform);
            InputAction action = ReInput.mapping.GetAction(actionId);
            int categoryId = action.categoryId;
            // Actions outside the UI category, World included, are looked up in the World map.
            JoystickMap map = worldJoystickMap;
            if (categoryId == RewiredConsts.Category.UI)
            {
                map = uiJoystickMap;
            }

            ActionElementMap aem = null;
            bool axisIdAction = actionId == RewiredConsts.Action.Move_Horizontal || actionId == RewiredConsts.Action.Move_Horizontal ||
                                actionId == RewiredConsts.Action.UIHorizontal || actionId == RewiredConsts.Action.UIVertical;
            if (axisIdAction)
            {
                // For these movement actions an axis binding is preferred; if none exists the
                // general element lookup below still runs as a fallback.
                aem = ((ControllerMapWithAxes)map).GetFirstAxisMapWithAction(actionId, false);
            }

            if (aem == null)
            {
                aem = map.GetFirstElementMapWithAction(actionId, false);
            }

            if (aem == null)
            {
                return null;
            }
            // Uses the Guid chosen at initialization, so the lookup always targets the glyph set
            // of the first platform passed in.
            return GetGlyph(joystickGuid, aem.elementIdentifierId, aem.axisRange);
        }

        /// <summary>
        /// Null controller entries and entries without a hardware map are skipped; only the first
        /// entry with a matching Guid is consulted, and its null result is returned rather than
        /// searching further.
        /// </summary>
        public Sprite GetGlyph(Guid joystickGuid, int elementIdentifierId, AxisRange axisRange)
        {
            for (int i = 0; i < controllers.Length; i++)
            {
                if (controllers[i] == null) continue;
                if (controllers[i].joystick == null) continue;
                if (controllers[i].Guid != joystickGuid) continue;
                return controllers[i].GetGlyph(elementIdentifierId, axisRange);
            }

            return null;
        }

        /// <summary>
        /// Get-or-create: a missing Guid gets a new entry with empty id and name lists, added to
        /// the dictionary before it is returned, so repeated calls with one Guid share one
        /// instance.
        /// </summary>
        private ControllerInfo GetControllerInfo(ref Dictionary<Guid, ControllerInfo> dict, Guid guid)
        {
            ControllerInfo info;
            if (!dict.TryGetValue(guid, out info))
            {
                info = new ControllerInfo
                {
                    elementIdentifierIds = new List<int>(),
                    elementIdentifierNames = new List<string>(),
                };
                dict.Add(guid, info);
            }

            return info;
        }

        private class ControllerInfo
        {
            public string controllerName;
            public Guid controllerGUID;
            public List<int> elementIdentifierIds;
            public List<string> elementIdentifierNames;
        }

        /// <summary>
        ///     CSV cell to unescaped string
        /// </summary>
        public static string CSVCellToString(string str)
        {
            var sb = new StringBuilder(str);
            // trim leading and trailing double quotes
            if (str.IndexOf('"') == 0 && str.LastIndexOf('"') == str.Length - 1)
            {
                sb.Remove(0, 1);
                sb.Remove(sb.Length - 1, 1);
            }

            // double double quotes to single double quotes
            sb.Replace("\"\"", "\"");
            // unescape newlines
            sb.Replace("\\n", "\n");

            return sb.ToString();
        }

        /// <summary>
        ///     To escape a string for CSV, a double quote is placed at the end and beginning of the string, and any double quotes
        ///     within the quotes are doubled.
        /// </summary>
        public static string StringToCSVCell(string str)
        {
            // Carriage returns force quoting but are copied through as they are, while line feeds
            // become a literal backslash-n that CSVCellToString turns back into a newline.
            bool mustQuote = str.Contains(",") || str.Contains("\"") || str.Contains("\r") || str.Contains("\n");
            if (mustQuote)
            {
                var sb = new StringBuilder();
                sb.Append("\"");
                foreach (char nextChar in str)
                {
                    if (nextChar == '"')
                    {
                        // double quote double quotes
                        sb.Append("\"\"");
                    }
                    else if (nextChar == '\n')
                    {
                        sb.Append("\\n");
                    }
                    else
                    {
                        sb.Append(nextChar);
                    }
                }
                sb.Append("\"");
                return sb.ToString();
            }

            return str;
        }

        /// <summary>
        ///     Replace a space before '!', '?', ':' or ';' with a non-breaking space
        /// </summary>
        public static string ConvertNBSP(string str)
        {
            StringBuilder sb = new StringBuilder();
            // A space is replaced only when the very next character is one of the four marks; e.g.
            // "Oui !" becomes "Oui" + U+00A0 + "!", and a trailing space stays.
            for (int i = 0; i < str.Length; i++)
            {
                char next = str[i];
                if (next == ' ')
                {
                    if (i + 1 < str.Length)
                    {
                        char following = str[i + 1];
                        if (following == ';' || following == '!' || following == ':' || following == '?') next = '\u00A0';
                    }
                }

                sb.Append(next);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Static, so memoised Guids are shared by every instance and kept for the lifetime of the
        /// domain; keyed by map object, not by Guid.
        /// </summary>
        private static Dictionary<HardwareJoystickMap, Guid> guidCache = new Dictionary<HardwareJoystickMap, Guid>();

        private static Guid GetGuidFromCache(HardwareJoystickMap joystickMap)
        {
            // A miss reads the map's Guid once and stores it, so later changes to that map's Guid
            // are not seen through this cache.
            if (guidCache.TryGetValue(joystickMap, out Guid guid)) return guid;
            guid = joystickMap.Guid;
            guidCache.Add(joystickMap, guid);
            return guid;
        }
    }
}
