/*
 * Tests the house board's settler list, sorting labels, row selection, attribute rows and a
 * building row. The Longhouse is opened in the constructor, so every test starts with the board
 * shown. Rows and labels are found as child components of the board, and sounds are counted
 * through the PostCount of the scene's stub events.
 */
using System.Linq;
using ElleLia.VF.Settlement.Summary.Data;
using ElleLia.VF.Settlement.Summary.Presentation;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ListTests
    {
        private readonly SettlementScene _scene = new SettlementScene();

        /// <summary>
        /// xUnit runs this constructor before each test, on a fresh scene.
        /// </summary>
        public ListTests()
        {
            _scene.Interact(_scene.Longhouse);
        }

        private string[] Column(string p_column)
        {
            return Shown.Column(_scene.HouseBoard, "House Board/Settlers/Settlers_List", p_column).ToArray();
        }

        private SettlementSummaryUISortingLabelRef Label(SettlerSortingType p_sorting)
        {
            // The label is picked by the enum's integer value, which relies on the labels' child
            // order matching the order of SettlerSortingType.
            return _scene.HouseBoard.GetComponentsInChildren<SettlementSummaryUISortingLabelRef>()[(int)p_sorting];
        }

        private SettlementSummarySettlerReferences Row(string p_name)
        {
            // Single throws if no row, or more than one row, carries the name.
            return _scene.HouseBoard.GetComponentsInChildren<SettlementSummarySettlerReferences>().Single(x => x.Name.text == p_name);
        }

        [Fact]
        public void SortingLabel_SortsByItsColumn_ASecondClickReversesAndFlipsTheArrow_AndANewColumnStartsAnew()
        {
            // The list starts sorted by name in ascending order.
            Assert.Equal(new[] { "Astrid", "Bjorn", "Eirik", "Sigrid", "Ulf" }, Column("Name"));

            // A first click sorts ascending, sets the arrow's y scale to 1 and posts one sort
            // sound.
            Label(SettlerSortingType.Happiness).Button.onClick.Invoke();
            Assert.Equal(new[] { "4", "5", "6", "7", "9" }, Column("Happiness"));
            Assert.Equal(1f, Label(SettlerSortingType.Happiness).Arrow.localScale.y);
            Assert.Equal(1, _scene.SortSound.PostCount);

            // A second click on the same label reverses the order and flips the arrow to -1.
            Label(SettlerSortingType.Happiness).Button.onClick.Invoke();
            Assert.Equal(new[] { "9", "7", "6", "5", "4" }, Column("Happiness"));
            Assert.Equal(-1f, Label(SettlerSortingType.Happiness).Arrow.localScale.y);

            // Clicking a new column sorts it ascending, hides the previous column's arrow and
            // shows its own.
            Label(SettlerSortingType.Home).Button.onClick.Invoke();
            Assert.Equal(new[] { "Homeless", "Homeless", "Homeless", "Longhouse", "Longhouse" }, Column("Home"));
            Assert.False(Label(SettlerSortingType.Happiness).Arrow.gameObject.activeSelf);
            Assert.True(Label(SettlerSortingType.Home).Arrow.gameObject.activeSelf);

            // Reopening the board restores name order. The count of 3 covers only the three
            // clicks, so reopening posts no sort sound.
            _scene.PressEscape();
            _scene.Interact(_scene.Longhouse);
            Assert.Equal(new[] { "Astrid", "Bjorn", "Eirik", "Sigrid", "Ulf" }, Column("Name"));
            Assert.Equal(3, _scene.SortSound.PostCount);
        }

        [Fact]
        public void SettlerRow_SelectsOnce_DeselectsTheOthers_AndShowsItsAttributes()
        {
            string Attribute(string p_type) => Shown.Text(_scene.HouseBoard, $"House Board/Attributes/{p_type}/Value");
            // Inactive images are included because the selection image is hidden when its row is
            // not selected. Single expects each row to hold exactly one image.
            bool Selected(string p_name) => Row(p_name).GetComponentsInChildren<Image>(true).Single().gameObject.activeSelf;

            Row("Bjorn").Button.onClick.Invoke();
            // Clicking the already selected row again posts no second sound.
            Row("Bjorn").Button.onClick.Invoke();
            Assert.Equal(1, _scene.SettlerSound.PostCount);
            Assert.True(Selected("Bjorn"));
            Assert.Equal("Male", Attribute("Gender"));
            Assert.Equal("8", Attribute("Strength"));
            Assert.Equal("Longhouse", Attribute("House"));
            Assert.Equal("Sick", Attribute("Health"));
            Assert.Equal("None", Attribute("Profession"));

            // Selecting another row hides Bjorn's selection and refills the attribute values from
            // Sigrid.
            Row("Sigrid").Button.onClick.Invoke();
            Assert.False(Selected("Bjorn"));
            Assert.Equal("Female", Attribute("Gender"));
            Assert.Equal("Homeless", Attribute("House"));
            Assert.Equal("Smith", Attribute("Profession"));
        }

        [Fact]
        public void AttributeRows_TakeTheirLocalizedNameAndIcon()
        {
            // Gender is the first attribute controller in child order. Its first text and first
            // image carry the localized name and icon.
            var l_gender = _scene.HouseBoard.GetComponentsInChildren<SettlementSummaryAttributeController>()[0];

            Assert.Equal("Gender", l_gender.GetComponentsInChildren<TMPro.TextMeshProUGUI>()[0].text);
            Assert.Equal("Gender Icon", l_gender.GetComponentsInChildren<Image>()[0].sprite.name);
        }

        [Fact]
        public void BuildingRow_RaisesItsEventOnce_UntilDeselected()
        {
            var l_background = new GameObject("Selection").AddComponent<Image>();
            // The row gets its background image through With, under the field name
            // _selectionBackground.
            var l_row = new GameObject("Building Row").AddComponent<SettlementSummaryBuildingReferences>().With("_selectionBackground", l_background);
            int l_raised = 0;
            l_row.OnBuildingEntryEnter += x => l_raised++;

            l_row.SelectButton();
            // A second select while the row is selected raises nothing. Only DeselectButton, which
            // also hides the background, allows the event to fire again.
            l_row.SelectButton();
            Assert.Equal(1, l_raised);
            l_row.DeselectButton();
            Assert.False(l_background.gameObject.activeSelf);
            l_row.SelectButton();
            Assert.Equal(2, l_raised);
        }
    }
}
