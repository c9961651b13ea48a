/*
 * Routes task notifications to the proxy registered as "TASK_PROXY". Execute compares the
 * notification name against fixed strings, so at most one proxy method runs. Where a request needs
 * an id or a key/value pair, the body is unboxed and passed on. The command keeps no state and
 * looks the proxy up on every call, so the proxy must be registered before any of these
 * notifications is sent.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace CyviDor
{
    public class TaskCommand : SimpleCommand
    {
        public TaskCommand() : base()
        {

        }

        public override void  Execute(INotification notification)
		{
		    // If nothing is registered under this name, the cast yields null and the matching
		    // branch throws NullReferenceException on its call. A proxy of another type throws
		    // InvalidCastException here, even for a name no branch handles.
		    TaskProxy taskProxy = (TaskProxy)Facade.RetrieveProxy("TASK_PROXY");
		    if("FETCH_TASK_LIST_DO".Equals(notification.Name)) 
		    {
		        taskProxy.fetchTaskList();
		    }else if ("ACCEPT_TASK_DO".Equals(notification.Name)) 
		    {
		        // Unboxing needs the body to be exactly a boxed int, and every (int) body below
		        // has the same rule. A null body throws NullReferenceException, and a boxed long
		        // or short throws InvalidCastException.
		        int taskId = (int)notification.Body;
		        taskProxy.acceptTask(taskId);
		    }else if("COMMIT_TASK_DO".Equals(notification.Name)) 
		    {
		        int taskId = (int)notification.Body;
		        // Shares commitTask with COMMIT_TASK_DIRECT_DO, which differs only by passing
		        // true.
		        taskProxy.commitTask(taskId,false);
		    }else if("COMMIT_TASK_DIRECT_DO".Equals(notification.Name)) 
		    {
               int taskId = (int)notification.Body;
               taskProxy.commitTask(taskId,true);
            }else if("ABADON_TASK_DO".Equals(notification.Name)) 
		    {
               int taskId = (int)notification.Body;
               taskProxy.abadonTask(taskId);
            }else if("TALK_NPC_TASK_DO".Equals(notification.Name)) 
		    {
               int taskId = (int)notification.Body;
               taskProxy.talkNpc(taskId);
            }else if("TALK_NPC_TASK_MAGIC_DO".Equals(notification.Name)) 
		    {
               var keyvalue = (KeyValueVO)notification.Body;
               // The body must be a KeyValueVO; its m_key and m_value go through as two separate
               // arguments.
               taskProxy.talkNpcMagic(keyvalue.m_key,keyvalue.m_value);
            }else if("REFRSH_TASK_DO".Equals(notification.Name)) 
		    {
               taskProxy.refreshTaskList();
            }else if("GET_ALIVE_INFO_DO".Equals(notification.Name)) 
		    {
               taskProxy.getAlive();
            }else if("GAIN_ALIVE_AWARD_DO".Equals(notification.Name)) 
		    {
               taskProxy.gainAlive((int)notification.Body);
            }
		    else if ("GET_CITY_REFRESH_NPC_DO".Equals(notification.Name))
		    {
		        taskProxy.getCityRefreshNpc();
		    }else if ("GET_WANTED_TASK_DO".Equals(notification.Name))
		    {
		        taskProxy.getWantedTaskList();
		    }else if("RESET_WANTED_TASK_DO".Equals(notification.Name)) 
		    {
		        taskProxy.resetWantedTask((int)notification.Body);
		    }else if("RESET_RISK_TASK_DO".Equals(notification.Name)) 
		    {
               taskProxy.resetRiskTask();
            }else if("BUY_WANTED_TASK_DO".Equals(notification.Name)) 
		    {
               taskProxy.buyWantedTask();
            }else if("RESET_GANG_TASK_DO".Equals(notification.Name)) 
		    {
               taskProxy.resetGangTask();
            }
            
		}
        
    }
}
