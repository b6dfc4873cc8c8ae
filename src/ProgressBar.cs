/*
 * UI component that keeps a float within a range and shows it as an Image's fill amount. The
 * value, range and rounding setters all route through Set. Set clamps the value to the range,
 * rounds it when wholeNumbers is on, and refreshes the fill only when the stored value actually
 * changes. A range or rounding change re-applies Set to the current value and then refreshes the
 * fill regardless.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Outline = UnityEngine.UI.Outline;

[ExecuteAlways]
[ExecuteInEditMode]
[RequireComponent(typeof(RectTransform))]
[DisallowMultipleComponent]
public class ProgressBar : UIBehaviour, ICanvasElement
{
    [SerializeField]
    [FormerlySerializedAs("targetGraphic")]
    private Image m_TargetGraphic;

    private bool m_DelayedUpdateVisuals;
    private float m_MinValue;

    private float m_MaxValue = 1;

    [SerializeField]
    protected float m_Value;

    private bool m_WholeNumbers;

    #region Properties

    public Image targetGraphic
    {
        get { return m_TargetGraphic; }
        set { m_TargetGraphic = value; }
    }
    public float minValue
    {
        get
        {
            return m_MinValue;
        }
        set
        {
            // When SetStruct reports a change, the current value is re-clamped: a new minimum of
            // 0.5 with a value of 0.2 stores 0.5.
            if (SetPropertyUtility.SetStruct(ref m_MinValue, value))
            {
                Set(m_Value);
                UpdateVisuals();
            }
        }
    }

    public float maxValue
    {
        get
        {
            return m_MaxValue;
        }
        set
        {
            if (SetPropertyUtility.SetStruct(ref m_MaxValue, value))
            {
                Set(m_Value);
                UpdateVisuals();
            }
        }
    }

    public bool wholeNumbers
    {
        get
        {
            return m_WholeNumbers;
        }
        set
        {
            if (SetPropertyUtility.SetStruct(ref m_WholeNumbers, value))
            {
                Set(m_Value);
                UpdateVisuals();
            }
        }
    }

    public virtual float value
    {
        get
        {
            // The getter also rounds, so a serialized non-whole value still reads as whole.
            if (wholeNumbers)
                return Mathf.Round(m_Value);
            return m_Value;
        }
        set { Set(value); }
    }

    public float normalizedValue
    {
        get
        {
            // An empty range reads as 0.
            if (Mathf.Approximately(minValue, maxValue))
                return 0;
            // With min 0, max 10 and value 2.5 this gives 0.25.
            return Mathf.InverseLerp(minValue, maxValue, value);
        }
        set
        {
            // Maps back through Lerp and then Set, so 0.25 on a range of 0 to 10 stores 2.5.
            this.value = Mathf.Lerp(minValue, maxValue, value);
        }
    }

    private float ClampValue(float input)
    {
        float newValue = Mathf.Clamp(input, minValue, maxValue);
        if (wholeNumbers)
            newValue = Mathf.Round(newValue);
        return newValue;
    }

    #endregion
    // Set the value of the progress bar.
    protected virtual void Set(float input, bool sendCallback = true)
    {
        // Clamp the input
        float newValue = ClampValue(input);

        // If the stepped value doesn't match the last one, it's time to update
        if (m_Value == newValue)
            return;

        // With a range of 0 to 1, Set(1.4) stores 1; a second Set(1.4) also clamps to 1 and
        // returns before this line.
        m_Value = newValue;
        UpdateVisuals();
    }

    protected virtual void Update()
    {
        if (m_DelayedUpdateVisuals)
        {
            m_DelayedUpdateVisuals = false;
            UpdateVisuals();
        }
    }

    private void UpdateVisuals()
    {
        // fillAmount receives value directly, rounded when wholeNumbers is on.
        if (targetGraphic != null)
            targetGraphic.fillAmount = value;
    }

    private void UpdateCachedReferences()
    {
    }

    // Implementation of ICanvasElement.Rebuild
    public void Rebuild(CanvasUpdate executing)
    {
    }

    // Implementation of ICanvasElement.LayoutComplete
    public void LayoutComplete()
    {
    }

    // Implementation of ICanvasElement.GraphicUpdateComplete
    public void GraphicUpdateComplete()
    {
    }

    Transform ICanvasElement.transform
    {
        get { return transform; }
    }
}
