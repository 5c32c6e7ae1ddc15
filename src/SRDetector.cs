/*
 * Awake scales this object for screens other than 960x640. A GUITexture's pixel inset is
 * multiplied by the width and height ratios; without one, the transform's local x and y scale are.
 * At 960x640 nothing changes.
 */
using UnityEngine;

public class SRDetector : MonoBehaviour {
    float _defaultWidth = 960f;
    float _defaultHeight = 640f;
    float _currentWidth;
    float _currentHeight;
    float _rateX;
    float _rateY;
    float _reX;
    float _reY;
    float _reW;
    float _reH;

    void Awake()
    {
        _currentWidth = Screen.width;
        _currentHeight = Screen.height;
        if (_currentWidth != _defaultWidth || _currentHeight != _defaultHeight)
        {
            // Example: on 1920x1280 both rates are 2, so an inset of (10, 20, 100, 50) becomes
            // (20, 40, 200, 100).
            _rateX = _currentWidth / _defaultWidth;
            _rateY = _currentHeight / _defaultHeight;
            if (guiTexture)
            {
                _reX = guiTexture.pixelInset.x * _rateX;
                _reY = guiTexture.pixelInset.y * _rateY;
                _reW = guiTexture.pixelInset.width * _rateX;
                _reH = guiTexture.pixelInset.height * _rateY;
                guiTexture.pixelInset = new Rect(_reX, _reY, _reW, _reH);
            }
            else if (gameObject)
            {
                Transform _tempTransform = gameObject.transform;
                _reX = _tempTransform.localScale.x * _rateX;
                _reY = _tempTransform.localScale.y * _rateY;
                _tempTransform.localScale = new Vector3(_reX, _reY, _tempTransform.localScale.z);
            }
            else
                return;
        }
        else
            return;
    }
}
