/*
 * Sets a slider from where the pointer ray hits it, both on press and while dragging, and copies
 * the new value into the UISettings field chosen by mySlider.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ForceSliderDrag : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    private Slider slider;
    private RectTransform rectTransform;
   
    public enum WhichSlider {music, background, passthrough};

    public WhichSlider mySlider;    
    void Awake()
    {
        slider = GetComponent<Slider>();

        rectTransform = GetComponent<RectTransform>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        UpdateSliderFromWorldRaycast(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        UpdateSliderFromWorldRaycast(eventData);
    }

    private void UpdateSliderFromWorldRaycast(PointerEventData eventData)
    {
        if (eventData.pointerCurrentRaycast.gameObject == null)
            return;

       
        Vector3 worldPoint = eventData.pointerCurrentRaycast.worldPosition;

       
        // The hit point is converted into the slider's local space, and its x is placed along the
        // rect. With x running from -100 to 100, an x of 50 gives 0.75, which on a 0 to 1 slider
        // becomes 0.75; points beyond either end are clamped.
        Vector3 localPoint = rectTransform.InverseTransformPoint(worldPoint);

       
        Rect rect = rectTransform.rect;
        float normalizedValue = Mathf.InverseLerp(rect.xMin, rect.xMax, localPoint.x);

       
        float newValue = Mathf.Lerp(slider.minValue, slider.maxValue, Mathf.Clamp01(normalizedValue));
        slider.value = newValue;
        // The music entry writes volumeBG and the background entry writes volumeFX.
        if (mySlider==WhichSlider.music)
        {
            UISettings.volumeBG=newValue;            
        }

        if (mySlider==WhichSlider.background)
        {
            UISettings.volumeFX=newValue;            
        }

        if (mySlider==WhichSlider.passthrough)
        {
            UISettings.passthrough=newValue;            
        }
        
        
        
    }
}
