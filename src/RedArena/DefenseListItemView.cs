/*
 * A list item component that holds a record entry. Assigning data stores it and calls
 * UpdateVisuals, which returns early for null.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace RedArena {
public class DefenseListItemView : MonoBehaviour {

    private Text _usernameText;
    private Text _amountText;
    private GameObject _stateGroup;
    private Button _attackButton;

    private IRecordEntry _data;
    public IRecordEntry data {
        get => _data;
        set {
            _data = value;
            UpdateVisuals();
        }
    }

    private void UpdateVisuals() {
        if (_data == null) return;
    }
}
}
