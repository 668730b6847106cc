/*
 * Holds the current card target and its ModelControl; card reads the target's CardInfo on each
 * access, and a new target re-fetches the ModelControl from its children or clears it when null.
 */
using UnityEngine;
using ZalveNix;

public class CardModel {
    private GameObject _cardTarget;
    private ModelControl _modelControl;

    public GameObject cardTarget { get { return _cardTarget; } }
    public Card card { get { return _cardTarget ? _cardTarget.GetComponent<CardInfo>().GetCard () : null; } }
    public ModelControl modelControl { get { return _modelControl; } }

    public void UpdateWithTarget(GameObject target) {
        _cardTarget = target;
        if (target) {
            _modelControl = target.GetComponentInChildren<ModelControl>();
        } else {
            _modelControl = null;
        }
    }

    /// <summary>
    /// Replaces only the control and leaves the target as it is.
    /// </summary>
    public void UpdateModelControl(ModelControl modelControl) {
        _modelControl = modelControl;
    }
}
