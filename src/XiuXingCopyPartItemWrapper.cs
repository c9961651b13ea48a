/*
 * Image button for a copy part, holding an enter button and a list of lemma buttons inside a
 * container. Its only behaviour is disposal: the base is disposed first, then the lemma list, the
 * container and the enter button are each released and nulled.
 */
using System.Collections.Generic;


public class XiuXingCopyPartItemWrapper : UIImageButtonWrapper
{

	public UIWrapper lemmaContainer;
	public UIButtonWrapper enterButton;
	public List<UIButtonWrapper> lemmas = new List<UIButtonWrapper>();

	protected override void onDispose(bool destroy)
	{
		base.onDispose(destroy);
		UIWrapperHelper.instance.dispose(this.lemmas, false, destroy, true);
		this.lemmas = null;
		UIWrapperHelper.instance.dispose(this.lemmaContainer, false, destroy, true);
		this.lemmaContainer = null;
		UIWrapperHelper.instance.dispose(this.enterButton, false, destroy, true);
		this.enterButton = null;
	}
}
