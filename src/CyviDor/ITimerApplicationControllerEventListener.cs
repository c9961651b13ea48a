namespace CyviDor
{
    //全局计时器与逻辑时钟会有偏差，只能通过 计时次数和该计时器单一时间滴答来 作为计数依据
    public interface ITimerApplicationControllerEventListener
    {
        //亦即 100ms 计数 100次 则表示 以100ms为单位滴答跳动了 10s
        void onTimerCountEvent(int count, float deltaTime);
    }
}
