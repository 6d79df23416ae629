/*
 * Checks how MenuItem.GetItemsFromString turns text into menu items: each line holds a
 * pipe-separated icon name, label name and action, with an optional fourth part listing
 * comma-separated platforms. It also checks that Setting.MenuItems yields items and that their
 * ToJson output passes Json.IsValid.
 */
using System;
using System.Linq;
using GroundSchool.Core;
using GroundSchool.Core.Classes;
using GroundSchool.Core.DataModels;
using NUnit.Framework;
using GroundSchool.Test.Utils;
using CommonLibrary.Extensions;

namespace GroundSchool.Test.Classes
{
    [TestFixture]
    class MenuItemTests
    {
        [Test]
        public void MenuItem_GetItemsFromString_EmptyIfEmptyString()
        {
            // An empty input yields an empty sequence and no exception.
            Assert.That(MenuItem.GetItemsFromString(string.Empty), Is.Empty);
        }

        [Test]
        public void MenuItem_GetItemsFromString_ParseOneItem()
        {
            // Fields map by position: the first to IconConstantName, the second to
            // LabelConstantName, and the third, PREPARE_FOR_TEST_ACTION, must resolve to
            // MenuAction.PREPARE_FOR_TEST without its _ACTION ending.
            var items = MenuItem.GetItemsFromString("MENU_ICON_1|PREPARE_TO_TEST_TITLE|PREPARE_FOR_TEST_ACTION");
            Assert.That(items.First().IconConstantName, Is.EqualTo("MENU_ICON_1"));
            Assert.That(items.First().LabelConstantName, Is.EqualTo("PREPARE_TO_TEST_TITLE"));
            Assert.That(items.First().Action, Is.EqualTo(MenuAction.PREPARE_FOR_TEST));
        }

        [Test]
        public void MenuItem_GetItemsFromString_ParseSeveralItems()
        {
            // Items are separated by Environment.NewLine, so these two lines must give a count of
            // 2.
            var items = MenuItem.GetItemsFromString($"MENU_ICON_1|PREPARE_TO_TEST_TITLE|PREPARE_FOR_TEST_ACTION{Environment.NewLine}MENU_ICON_2|PREPARE_TO_TEST_TITLE|PREPARE_FOR_TEST_ACTION");
            Assert.That(items.Count(), Is.EqualTo(2));
        }

        [Test]
        public void MenuItem_GetItemsFromString_AllPlatformsIfPlatformPartEmpty()
        {
            var items = MenuItem.GetItemsFromString("MENU_ICON_1|PREPARE_TO_TEST_TITLE|PREPARE_FOR_TEST_ACTION");
            // With no fourth part, the item must cover more than one platform; the check asks only
            // for a count above 1.
            Assert.That(items.First().Platforms.Count(), Is.GreaterThan(1));
        }

        [Test]
        public void MenuItem_GetItemsFromString_OnePlatformsIfPlatformPartContainsOne()
        {
            var items = MenuItem.GetItemsFromString("MENU_ICON_1|PREPARE_TO_TEST_TITLE|PREPARE_FOR_TEST_ACTION|WIN");
            Assert.That(items.First().Platforms.First(), Is.EqualTo(TargetPlatform.WIN));
        }

        [Test]
        public void MenuItem_GetItemsFromString_SeveralPlatformsIfPlatformPartContainsSeveral()
        {
            // Platforms keep the order they are listed in: WIN first, then ANDROID.
            var items = MenuItem.GetItemsFromString("MENU_ICON_1|PREPARE_TO_TEST_TITLE|PREPARE_FOR_TEST_ACTION|WIN,ANDROID");
            Assert.That(items.First().Platforms.First(), Is.EqualTo(TargetPlatform.WIN));
            Assert.That(items.First().Platforms.ElementAtOrDefault(1), Is.EqualTo(TargetPlatform.ANDROID));
        }

        [Test]
        public void MenuItem_SettingsMenuItems_ParsedCorrectly()
        {
            // Setting.MenuItems must parse to at least one item.
            Assert.That(Setting.MenuItems.Count(), Is.GreaterThan(0));
        }

        [Test]
        public void MenuItem_ToJson_ShouldProduceValidJson()
        {
            Assert.That(Json.IsValid(Setting.MenuItems.ToJson()), Is.True);
        }
    }
}
