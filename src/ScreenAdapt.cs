using UnityEngine;
using UnityEngine.UI;

public class ScreenAdapt : MonoBehaviour {
	public Camera cam;
	public CanvasScaler scaler;

	public void AdaptScreen() {
		if (Application.isEditor == true)
			return;
		AdaptScreen(Screen.width, Screen.height);
	}


	public void AdaptScreen(float sceenWidth, float screenHeight) {
		float designRatio = scaler.referenceResolution.y / scaler.referenceResolution.x;
		float currentRatio = screenHeight / sceenWidth;
		// This branch handles a screen taller than the design: the viewport becomes a full-width,
		// vertically centred strip. With a 1920x1080 reference (0.5625) on a 1080x1080 screen (1),
		// the height is 0.5625 and y is 0.21875.
		if (designRatio < currentRatio) {
			Rect rect = new Rect();
			rect.width = 1;
			rect.x = 0;
			rect.height = designRatio / currentRatio;
			rect.y = (1 - rect.height) / 2;
			cam.rect = rect;
			scaler.matchWidthOrHeight = 0;
		} else if (designRatio > currentRatio) {
			Rect rect = new Rect();
			designRatio = scaler.referenceResolution.x / scaler.referenceResolution.y;
			currentRatio = sceenWidth / screenHeight;
			rect.width = designRatio / currentRatio;
			rect.x = (1 - rect.width) / 2;
			rect.height = 1;
			rect.y = 0;
			cam.rect = rect;
			scaler.matchWidthOrHeight = 1;
		} 
	}
}
