/*
 * Sends relay server login, reconnect, input, damage, status, kill, end game and custom data
 * requests to the proxy registered as "RELAY_PROXY". Nothing is handled while the game editor flag
 * is set. Bodies are converted with as, so a body of the wrong type reaches the proxy as null
 * instead of throwing here.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.relay;
using com.bridano.v2.copy;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace CyviDor
{
public class RelayCommand : SimpleCommand {
    public RelayCommand()
    {

    }

    override public void Execute(INotification notification)
    {

        // This check runs before the proxy lookup, so in editor mode no proxy is needed and every
        // relay notification is dropped.
        if (GameCommonInfo.bGameEditor)
        {
            // Game Editor mode, do not handle message.
            return;
        }

        RelayProxy lProxy = (RelayProxy)Facade.RetrieveProxy("RELAY_PROXY");
        // Here Equals is called on Name itself, so Name must not be null for this command.
        if (notification.Name.Equals("RELAY_SERVER_LOGIN_DO"))
        {
            lProxy.doRelayServerLogin(notification.Body as KeyValuePair);
        }
        else if (notification.Name.Equals("RELAY_SERVER_RECONNECT_DO"))
        {
            lProxy.doRelayServerReconnect(notification.Body as KeyValuePair);
        }
        else if (notification.Name.Equals("RELAY_SERVER_PLAYER_INPUT_DO"))
        {
            // Player input uses its own PlayerInput body, unlike the KeyValuePair bodies of the
            // other upload branches.
            lProxy.doUploadPlayerInput(notification.Body as PlayerInput);
        }
        else if (notification.Name.Equals("RELAY_SERVER_PLAYER_DAMAGE_UPLOAD_DO"))
        {
            lProxy.doUploadPlayerDamage(notification.Body as KeyValuePair);
        }
        else if (notification.Name.Equals("RELAY_SERVER_PLAYER_STATUS_UPLOAD_DO"))
        {
            lProxy.doUploadPlayerStatus(notification.Body as KeyValuePair);
        }
        else if (notification.Name.Equals("RELAY_SERVER_PLAYER_KILL_UPLOAD_DO"))
        {
            lProxy.doUploadPlayerKill(notification.Body as KeyValuePair);
        }
        else if (notification.Name.Equals("RELAY_SERVER_PLAYER_END_GAME_DO"))
        {
            // Ending the game takes a CrossRaceEndGameInfo.
            lProxy.doEndGame(notification.Body as CrossRaceEndGameInfo);
        }
        else if (notification.Name.Equals("RELAY_SERVER_PLAYER_CUSTOM_DATA_DO"))
        {
            lProxy.doSendCustomData(notification.Body as KeyValuePair);
        }

    }
}
}
