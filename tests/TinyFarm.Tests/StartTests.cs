/*
 * Covers start-up up to the login panel: the server's game options reaching the client, the
 * first-launch terms dialog, and login held back until the agreement is accepted. A default Game
 * starts with the terms accepted, so the FirstLogin dialog is hidden, while acceptTerms: false
 * shows it. The dialog's toggle, cancel and quit paths are driven by clicks, and their results are
 * read from notices, the dialog's active state and PlayerLoop.quitRequested.
 */
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartUpReachesTheLoginPanelWithTheServersOptions()
    {
        using (var game = new Game())
        {
            var login = game.Panel<LoginView>();
            Assert.NotNull(login);
            // The options are read only after the pre-login state machine logs that the remote
            // options reply has arrived.
            game.Until(() => game.Logged("[PreLogin] GoToState: RemoteGameOptionsResponse"));
            // The game options come from the GameDefManager bound in the first MVCSContext's
            // injection binder.
            var options = ((MVCSContext)Context.firstContext).injectionBinder.GetInstance<GameDefManager>().gameOptions;
            // Off a phone the red gift starts off; the server's option 4001 turns it on.
            Assert.Equal(1, options.redGiftState);
            Assert.False(game.Find(login, "FirstLogin").gameObject.activeSelf);
        }
    }

    [Fact]
    public void TheTermsAreAcceptedOnlyWithTheirToggleAndNotAskedAgain()
    {
        using (var game = new Game(acceptTerms: false))
        {
            var login = game.Panel<LoginView>();
            Assert.True(game.Find(login, "FirstLogin").gameObject.activeSelf);
            // Confirming without the notice toggle raises the agreement notice and leaves the
            // dialog open.
            game.Click(login, "FirstLogin/Confirm");
            Assert.Contains(R.strings.login_firstLoginConfrimAgreement, game.Notices());
            Assert.True(game.Find(login, "FirstLogin").gameObject.activeSelf);

            game.Click(login, "FirstLogin/NoticeToggle");
            game.Click(login, "FirstLogin/Confirm");
            Assert.False(game.Find(login, "FirstLogin").gameObject.activeSelf);

            // After a relaunch the dialog stays hidden, so the acceptance was stored.
            game.Launch();
            Assert.False(game.Find(game.Panel<LoginView>(), "FirstLogin").gameObject.activeSelf);
        }
    }

    [Fact]
    public void CancellingTheTermsWarnsTwiceThenQuits()
    {
        using (var game = new Game(acceptTerms: false))
        {
            var login = game.Panel<LoginView>();
            // The first two cancels each add the quit warning without quitting; the third sets
            // quitRequested.
            game.Click(login, "FirstLogin/Cancel");
            game.Click(login, "FirstLogin/Cancel");
            Assert.Equal(2, game.Notices().FindAll(n => n == R.strings.login_quitGame).Count);
            Assert.False(PlayerLoop.quitRequested);
            game.Click(login, "FirstLogin/Cancel");
            Assert.True(PlayerLoop.quitRequested);
        }
    }

    [Fact]
    public void LoginWaitsForTheAgreement()
    {
        using (var game = new Game())
        {
            var login = game.Panel<LoginView>();
            // Device login is refused with the agreement notice and no sign-in request is logged.
            game.Click(login, "DeviceLogin");
            Assert.Contains(R.strings.login_confrimAgreement, game.Notices());
            Assert.False(game.Logged("msgtype=account_sign_in_social"));

            game.Click(login, "Agreement/YinSiZhengCe");
            Assert.True(game.Logged("OpenURL http://www.gamestudio.example/privacy_policy/tinyfarm_privacy.html"));
        }
    }
}
