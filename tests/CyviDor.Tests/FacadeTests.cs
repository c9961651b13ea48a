/*
 * Checks ApplicationFacade's routing. A notification name registered to a command runs that
 * command with the notification's body, and only mediators that list the name hear it, while an
 * unregistered name reaches neither. The facade is a shared singleton, so the test removes its
 * mediator and command when done.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Xunit;

namespace CyviDor.Tests
{
    [Collection("game")]
    public class FacadeTests
    {
        public FacadeTests(GameStart game) { }

        private class CountCommand : SimpleCommand
        {
            /// <summary>
            /// The list is static because the facade builds the command itself from the registered
            /// type, and it is cleared before sending because an earlier run may have filled it.
            /// </summary>
            public static List<object> Bodies = new List<object>();
            public override void Execute(INotification notification) { Bodies.Add(notification.Body); }
        }

        private class ListeningMediator : Mediator
        {
            public readonly List<string> Heard = new List<string>();
            public ListeningMediator() : base("TEST_LISTENING_MEDIATOR") { }
            public override IList<string> ListNotificationInterests() { return new List<string> { "TEST_PING" }; }
            public override void HandleNotification(INotification notification) { Heard.Add(notification.Name); }
        }

        [Fact]
        public void A_notification_runs_its_command_and_reaches_only_the_mediators_that_list_it()
        {
            ApplicationFacade facade = ApplicationFacade.getInstance();
            ListeningMediator mediator = new ListeningMediator();
            facade.RegisterMediator(mediator);
            facade.RegisterCommand("TEST_PING", typeof(CountCommand));
            CountCommand.Bodies.Clear();

            ApplicationFacade.sendNotify("TEST_PING", 7);
            ApplicationFacade.sendNotify("TEST_OTHER");

            Assert.Equal(new object[] { 7 }, CountCommand.Bodies);
            Assert.Equal(new[] { "TEST_PING" }, mediator.Heard);

            facade.RemoveMediator("TEST_LISTENING_MEDIATOR");
            facade.RemoveCommand("TEST_PING");
        }
    }
}
