/*
 * A PureMVC command that fetches the proxy registered as BAND_PROXY and checks the notification
 * name against BAND_LEADER_TRANSFER_DO.
 */
using com.bridano.v2.character;
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using UnityEngine;

namespace CyviDor
{
	public class BandCommand : SimpleCommand
	{
		public BandCommand() : base() {}
        /**
         * 执行命令
         */
		public override void Execute(INotification notification)
		{
			// The cast throws if a non-BandProxy is registered under this name.
			BandProxy proxy = (BandProxy)Facade.RetrieveProxy("BAND_PROXY");
			if("BAND_LEADER_TRANSFER_DO".Equals(notification.Name))
			{
			}
		}
	}
}
