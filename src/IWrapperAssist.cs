/*
 * Shows or hides a wrapper and reports its float position, int size and edges, and whether it has
 * data.
 */
using UnityEngine;

public interface IWrapperAssist  {

	void showWrapper();

	void hideWrapper();

	float getWrapperX();

	float getWrapperY();

	int getWrapperWidth();

	int getWrapperHeight();

	int getWrapperLeft();

	int getWrapperRight();

	int getWrapperTop();

	int getWrapperBottom();

	bool hasData();
	

}
