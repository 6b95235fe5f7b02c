/*
 * Tests the group card and the group notes against the active-farm fixture. Most tests read screen
 * dumps whose list rows look like `#N "text" "text"`, and RowOf parses N so that commands can
 * target a row. Tests that change the shared farm state put it back in finally blocks. One theory
 * skips the UI and runs GroupCardViewModel against a fake IDataService registered in the MvvmCross
 * container.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Android.App;
using Android.Support.V4.App;
using Android.Views;
using Newtonsoft.Json.Linq;
using MvvmCross;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Group;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.System.About;
using Seldetro.Core.ViewModels.Cards.CowCard;
using Seldetro.Core.ViewModels.Cards.GroupCard;
using Seldetro.Droid.Views.Frags.Cards;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The group card opened from a group row (details, members) and the group list's notes, on the active farm.</summary>
    public sealed class GroupCardTests : PhoneTest
    {
        private readonly ActiveFarmFixture _farm;

        public GroupCardTests(ActiveFarmFixture farm)
        {
            _farm = farm;
        }

        /// <summary>The number of the shown row of the list that starts with these texts.</summary>
        private int RowOf(string list, string start)
        {
            // The text is escaped, so quotes and spaces match literally. For a dump line `#4
            // "Milking 2" ...` with start `"Milking 2"`, this returns 4. If several rows match,
            // the first one wins.
            WaitFor(() => Regex.IsMatch(Phone.Screen(), @"#\d+ " + Regex.Escape(start)), $"the row {start} of [{list}]");
            return int.Parse(Regex.Match(Phone.Screen(), @"#(\d+) " + Regex.Escape(start)).Groups[1].Value);
        }

        /// <summary>
        /// Defaults to the active farm. The suspended-farm test passes another address.
        /// </summary>
        private void OpenGroupList(string ip = ActiveFarmFixture.Ip)
        {
            StartAndLogIn(ip);
            OpenMenu("Menu_GroupList");
        }

        private void OpenNotes()
        {
            OpenGroupList();
            Do("tap note_control");
            WaitFor(() => Phone.Screen().Contains("<NotesListView>"), "the notes");
        }

        /// <summary>The shown fragments of that class, the newest last.</summary>
        private T[] Shown<T>() where T : Fragment =>
            ((FragmentActivity)ActivityHost.Current).SupportFragmentManager.Fragments.OfType<T>().ToArray();

        private void OpenGroupCard(string group, string ip = ActiveFarmFixture.Ip)
        {
            OpenGroupList(ip);
            Do($"row report_list_container {RowOf("report_list_container", $"\"{group}\"")}");
            // The title check keeps a card of another group, still on screen, from passing the
            // wait.
            WaitFor(() => Phone.Screen().Contains("<GroupCardView>") && Text("title") == group, "the group card with the group's name");
        }

        /// <summary>On Milking 2's Details, swipes its bull's row open and removes the bull, saying yes.</summary>
        private void RemoveTheBullOfMilking2()
        {
            OpenGroupCard("Milking 2");
            // Row 3 of Details is the bull's row, which the swipe and icon tap below act on.
            WaitFor(() => Regex.IsMatch(Phone.Screen(), "#3 \"Bull\" \"Farm bull B-01\""), "the group's name, number and bull");
            Assert.Contains("#1 \"GroupDetailsView_GroupName\" \"Milking 2\"", Phone.Screen());
            // The left swipe shows the row's icon, the icon asks for confirmation, and Yes
            // confirms.
            Do("swipe swipeContainer 3 left");
            Do("row swipeContainer 3 details_Value_icon");
            Do("tap YesNoDialog_BtnYes");
        }

        [Fact]
        public void DetailsShowTheGroupAndRemovingABullSavesItOnTheFarmServer()
        {
            // Holds the server's group object so the finally block can put its bull back.
            var group = _farm.State.Groups.Single(g => g.Name == "Milking 2");
            try
            {
                RemoveTheBullOfMilking2();
                // Both conditions are checked: the server's group has no bulls, and the Details
                // list is down to two rows.
                WaitFor(() => !group.BullIds.Any() && (Phone.Find("swipeContainer") as ViewGroup)?.ChildCount == 2, "the group saved without its bull");
            }
            finally
            {
                // Restores the single bull id that the refusal test also expects on Milking 2.
                group.BullIds = new List<int> { 2 };
            }
        }

        [Fact]
        public void ASaveTheFarmServerRefusesShowsItsErrorAndKeepsTheBull()
        {
            var dry = _farm.State.Groups.Single(g => g.Name == "Dry Cows");
            var number = dry.Number;
            // Dry Cows takes number 2 for the duration of the test, and the farm server is
            // expected to refuse Milking 2's save while this holds. Finally restores the number.
            dry.Number = 2;
            try
            {
                RemoveTheBullOfMilking2();
                // Texts show their keys, and with no translations the key's text is the general error's.
                WaitFor(() => Phone.Screen().Contains("[DialogError_tvTitle] CustomTextView \"Bull\""), "the error dialog of the bull's row");
                // After the refusal, the server still lists the bull on Milking 2.
                Assert.Equal(new[] { 2 }, _farm.State.Groups.Single(g => g.Name == "Milking 2").BullIds);
                Do("tap DialogError_ivClose");
            }
            finally
            {
                dry.Number = number;
            }
        }

        [Fact]
        public void MembersListTheGroupsAnimalsAndARowOpensTheCowsCard()
        {
            OpenGroupCard("Milking 1");
            Do("tap btn_tabItem_groupMembers");
            // Exactly three rows are expected, and each must read as cow 101, 102 or 103 in
            // Milking 1.
            WaitFor(() => (Phone.Find("Reports_MvxRecyclerView") as ViewGroup)?.ChildCount == 3, "the group's three animals");
            Assert.Equal(3, Regex.Matches(Phone.Screen(), "#\\d+ \"10[123]\" \"Milking 1\"").Count);

            Do("tap filter_icon");
            Assert.NotNull(Phone.Find("filter"));

            // Cow 10N has the id N in farm.json.
            var id = int.Parse(Regex.Match(Phone.Screen(), "#1 \"10(\\d)\"").Groups[1].Value);
            Do("row Reports_MvxRecyclerView 1");
            // Takes the newest card presenter, so an older card still in the stack cannot satisfy
            // the wait.
            WaitFor(() => Shown<CardsPresenterView>().Last().ViewModel?.CardVm is CowCardViewModel cow && cow.EntityId == id, "the card of the row's cow");
        }

        [Fact]
        public void OnTheSuspendedFarmTheDetailsTabStopsAtTheGate()
        {
            OpenGroupCard("Milking 1", "127.0.0.1");
            Do("tap btn_tabItem_groupMembers");
            WaitFor(() => Phone.Screen().Contains("<GroupMembersView>"), "the members tab");

            Do("tap btn_tabItem_details");
            WaitFor(() => Phone.Screen().Contains("AboutView_SuspendedTitle"), "the suspended message");
            // The pager still reports its page while the suspended message shows.
            Assert.Contains("[view_pager] NonSwipeableViewPager page 3 of 3", Phone.Screen());
            // The error dialog is one for the whole process: closed, so the next app can show its own.
            Do("tap DialogError_ivClose");
        }

        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public async Task TheCardsHeaderNeedsBothTheGroupInfoAndTheSystemAbout(bool infoAnswers, bool aboutAnswers)
        {
            // Replaces the data service in the container. GetGroupInfo and GetAbout answer with
            // data or an error, depending on the case.
            Mvx.IoCProvider.RegisterSingleton(Fake<IDataService>.New()
                .On(nameof(IDataService.GetGroupInfo), _ => Task.FromResult(Answer(infoAnswers, new GroupInfoModel { GroupName = "Milking 1" })))
                .On(nameof(IDataService.GetAbout), _ => Task.FromResult(Answer(aboutAnswers, new AboutModel()))).Object);
            var card = new GroupCardViewModel { EntityId = 1 };

            await card.GetEntityInfo();

            // Whichever call fails, the card sets neither EntityInfo nor a title, so both answers
            // are needed.
            Assert.Null(card.EntityInfo);
            Assert.True(string.IsNullOrEmpty(card.Title));
        }

        /// <summary>
        /// An answer that fails carries HasError and the message "InternalServerError", and no
        /// data.
        /// </summary>
        private static WebResult<T> Answer<T>(bool answers, T data) =>
            answers ? new WebResult<T> { Data = data } : new WebResult<T> { HasError = true, ErrorMessage = "InternalServerError" };

        [Fact]
        public void NotesAddANoteForThePickedGroup()
        {
            OpenNotes();
            Do("tap new_button");
            Do("type description_note_search Footbath");
            // Typing a prefix lists matching groups, and the first row is expected to be Heifers.
            Do("type group_id_autocomplete Hei");
            Assert.True(Phone.Execute("row group_id_autocomplete 1"));
            Do("tap apply_button");

            WaitFor(() => Phone.Screen().Contains("<NotesListView>") && Regex.IsMatch(Phone.Screen(), "#\\d+ \"Footbath\" \"[^\"]+\" \"Heifers\""), "the new note in the list");
            // Checks the server's copy: the note's name, and Heifers as its first group.
            Assert.Contains(_farm.State.Notes, n => (string)n["Name"] == "Footbath" && (string)n["Groups"][0]["Name"] == "Heifers");
        }

        [Fact]
        public void ANoteOpensWithItsTitleAndIsEditedThenDeleted()
        {
            // One past the highest id avoids a clash. Max throws if the notes list is empty.
            var id = _farm.State.Notes.Max(n => (int)n["Id"]) + 1;
            // The note is put straight into the server state, so it is listed when the notes
            // screen opens.
            _farm.State.Notes.Add(new JObject { ["Id"] = id, ["Name"] = "Hoof check", ["StartDateTime"] = 1767225600, ["Groups"] = new JArray() });
            OpenNotes();

            Do($"row group_notes_list {RowOf("group_notes_list", "\"Hoof check\"")}");
            WaitFor(() => Text("description_note_search") == "Hoof check", "the note's title");
            Do("type description_note_search Hoof check done");
            Do("tap apply_button");
            WaitFor(() => Phone.Screen().Contains("<NotesListView>") && (string)_farm.State.Notes.Single(n => (int)n["Id"] == id)["Name"] == "Hoof check done", "the edited note");

            Do($"row group_notes_list {RowOf("group_notes_list", "\"Hoof check done\"")}");
            Do("tap delete_evet_button");
            Do("tap delete_list_dialog_yes_button");
            // Checking for "Hoof check" also rules out the edited "Hoof check done".
            WaitFor(() => Phone.Screen().Contains("<NotesListView>") && !Phone.Screen().Contains("Hoof check"), "the list without the note");
            Assert.DoesNotContain(_farm.State.Notes, n => (int)n["Id"] == id);
        }
    }
}
