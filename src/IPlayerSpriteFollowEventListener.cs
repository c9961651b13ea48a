/// <summary>
/// Follow callbacks from an SPlayerSprite, for direct position sets and for moves with an offset.
/// </summary>
public interface IPlayerSpriteFollowEventListener
{
    void onPositionChangedDirectly(SPlayerSprite pPlayerSprite, UnityEngine.Vector3 position);
    void onPositionChanged(SPlayerSprite pPlayerSprite, UnityEngine.Vector3 position, UnityEngine.Vector3 offset);
}
