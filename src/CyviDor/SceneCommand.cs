/*
 * Forwards scene enter, movement sync, city region and island landing notifications to the proxy
 * registered as "SCENE_INFO_PROXY". It does nothing while the game editor flag is set.
 */
using System;
using CyviDor;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using com.bridano.v2.item;
using com.bridano.v2.scene;

namespace CyviDor
{
	public class SceneCommand : SimpleCommand
	{
		public SceneCommand ()
		{
		}

		override public void Execute (INotification notification)
		{
			if (GameCommonInfo.bGameEditor)
			{
				// Game Editor mode, do not handle message.
				return;
			}

			SceneProxy sceneProxy = (SceneProxy)Facade.RetrieveProxy ("SCENE_INFO_PROXY");
			if ("REQ_SERVER_ENTER_SCENE_DO".Equals (notification.Name)) {
				int scendId = (int)notification.Body;
				// The scene id comes from a boxed int body.
				sceneProxy.enterScene2Server (scendId);
			}else if ("SYNC_PLAYER_MOVE".Equals (notification.Name)) {
				sceneProxy.syncEntityMove(notification.Body as EntityMove);
			}else if ("ENTER_CITY_REGION_NOTI".Equals (notification.Name)) {
				// Entering and leaving a city region call the same method with the region id from
				// the body, using state 1 for enter and 2 for leave.
				sceneProxy.syncCityRegionState((int)notification.Body, 1);
			}else if ("LEAVE_CITY_REGION_NOTI".Equals (notification.Name)) {
				sceneProxy.syncCityRegionState((int)notification.Body, 2);
			}else if ("LANDING_ISLAND_DO".Equals (notification.Name)) {
				int scendId = (int)notification.Body;
				sceneProxy.landingIsland2Server (scendId);
			}
		}		
	}
}
