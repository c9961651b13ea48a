namespace CyviDor
{
    //滚动文本逻辑回调接口
    public interface IScrollTextEventListener
    {
        //滚动字体与逻辑滚屏共用
        //滚动字体播放完成
        void onFinshiScrollText(ScrollTextFieldWrapper wrapper);
    }
}
