

/*
 * Door button with five overlay sprites, one per door-type constant; reset hides them all.
 */
namespace CyviDor {
internal class GameItemWrapper : UIImageButtonWrapper {

	public const int DOOR_NINJIA = 1;
	public const int DOOR_HAT = 2;
	public const int DOOR_SHAPE = 3;
	public const int DOOR_BOXES = 4;
	public const int DOOR_RANDOM = 5;

	public UISpriteWrapper m_ninjiaMc;
	public UISpriteWrapper m_hatMC;
	public UISpriteWrapper m_ShapeMC;
	public UISpriteWrapper m_boxesMC;
	public UISpriteWrapper m_randomMC;

	private int m_gameId;
	public int gameId 
	{
		get{return m_gameId;}
		set{m_gameId = value;}
	}

	private int m_entranceId;
	public int entranceId 
	{
		get{return m_entranceId;}
		set{m_entranceId = value;}
	}

	protected override void onInitWrapper()
	{
		base.onInitWrapper();
		enableDefaultScale = false;
	}

	public void reset()
	{
		m_ninjiaMc.hide();
		m_hatMC.hide();
		m_boxesMC.hide();
		m_ShapeMC.hide();
		m_randomMC.hide();
	}

	/// <summary>
	/// Only shows the requested sprite and hides nothing, so call reset first; an unknown index
	/// shows nothing.
	/// </summary>
	public void showMc(int index)
	{
		switch (index) 
		{
		case DOOR_NINJIA:
			m_ninjiaMc.show();
			break;
		case DOOR_HAT:
			m_hatMC.show();
			break;
		case DOOR_BOXES:
			m_boxesMC.show();
			break;
		case DOOR_SHAPE:
			m_ShapeMC.show();
			break;
		case DOOR_RANDOM:
			m_randomMC.show();
			break;
		default:
			break;
		}
	}
}
}
