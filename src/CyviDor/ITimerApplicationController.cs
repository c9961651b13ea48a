/*
 * Declares the timer controller: registered IPlayers and two time scales, normal and sync, whose
 * setters adjust audio by default.
 */
namespace CyviDor
{
    //游戏全局计时器，用来做战斗帧化与非战斗逻辑的同步
    //驱动比率
    public enum TimeDriveLevel
    {
        //驱动计时频率相同
        Frequency,
    }

    public interface ITimerApplicationController : IApplicationController
    {
        void addPlayer(IPlayer player);
        
        void removePlayer(IPlayer player);

        void removeAllPlayers();
        
        void setTimeScale(float scale, bool adjustAudio = true);

        void setSyncTimeScale(float scale, bool adjustAudio = true);
        
        float getSyncTimeScale();
    }
}
