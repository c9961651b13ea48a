using System;
using UnityEngine;

namespace CyviDor.Tests
{
    /// <summary>What the tests of the campus, sea, map and audio jobs do on the logged-in game besides the input lines.</summary>
    internal static class AreaSteps
    {
        public const int City = 1001;

        /// <summary>What the server counts as done today of one day limit (4627).</summary>
        public static void DayLimit(com.bridano.v2.enm.kDayLimitType type, int done)
        {
            com.bridano.v2.character.MessageDayLimitiNoti limits = new com.bridano.v2.character.MessageDayLimitiNoti();
            limits.vars.Add(new com.bridano.v2.character.AttrKeyValue { key = (int)type, value = done });
            Social.Push(limits, 4627);
        }

        /// <summary>One line of the start's input file raised now, a click's release after one frame (its press's, as a tap's press
        /// is seen before its release), with no frame after it (what it does at once).</summary>
        public static void RaiseNow(string line)
        {
            string file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(file, "0 " + line);
            global::Player.InputFile lines = global::Player.InputFile.Read(file);
            lines.RaiseDue(0f);
            EngineHost.RunFrames(1);
            lines.RaiseDue(global::Player.InputFile.TapSeconds);
            System.IO.File.Delete(file);
        }

        public static string Text(string path)
        {
            return GameObject.Find(path).GetComponent<UILabelWrapper>().text;
        }

        public static int Scene
        {
            get { return ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(); }
        }

        /// <summary>Until the scene is entered and its loading is over.</summary>
        public static void UntilIn(int scene)
        {
            LoggedInGame.Until("scene " + scene, () => Scene == scene && !GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOADING));
        }

        /// <summary>Back in the city, its windows up: where every test starts and ends.</summary>
        public static void BackToCity()
        {
            GameFunction.hideMediator("NEW_MAP_MEDIATOR");
            if (Scene != City)
            {
                ApplicationFacade.getInstance().SendNotification("REQ_SERVER_ENTER_SCENE_DO", City);
            }
            LoggedInGame.Until("the city's windows", () => Scene == City && Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown));
        }
    }
}
