/*
 * Renders one arena member row in a list. Assigning data casts it to ArenaMemberInfo and refreshes
 * the texts and state icon. The attack button dispatches an AttackReq event with this row's record
 * type and the member's id.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RedArena {
	public class TargetListItemView : MonoBehaviour, Mmo.Mui.IItemRenderer {
		[SerializeField]
		private Text _usernameText;

		[SerializeField]
		private Text _balanceText;

		[SerializeField]
		private Text _bonusText;

		[SerializeField]
		private Text _lossText;

		[SerializeField]
		private GameObject _stateGroup;

		[SerializeField]
		private Button _attackButton;


		private ArenaMemberInfo _data;

		[SerializeField]
		private int _recordType;


		public object data {
			get{ return _data; }
			set {
				_data = (ArenaMemberInfo)value;
				UpdateVisuals();
			}
		}

		private void Awake () {
			
			if (_attackButton != null) {
				_attackButton.onClick.AddListener(()=>{
					// _data is read at click time, so the request uses whichever member was last
					// assigned.
					StrangeIocUtils.GetContextDispatcher().Dispatch(ArenaEventType.AttackReq, new object[]{_recordType, _data.source.id});
				});
			}
		}

		private void UpdateVisuals () {
			if (_data == null) {
				return;
			}

			if (_usernameText != null) {
				_usernameText.text = string.Format("用户{0}", _data.displayUsername);
			}

			if (_balanceText != null) {
				_balanceText.text = string.Format("{0:F}元", _data.source.balance);	
			}

			if (_bonusText != null) {
				_bonusText.text = string.Format("+{0:F}元", _data.source.bonus);
			}

			if (_lossText != null) {
				_lossText.text = string.Format("-{0:F}元", _data.source.loss);	
			}

			if (_stateGroup != null) {
				// Shows only the child whose index equals the member's state; a state outside the
				// child range hides them all.
				for (int i = 0; i < _stateGroup.transform.childCount; i ++) {
					_stateGroup.transform.GetChild(i).gameObject.SetActive(i == _data.source.state);
				}
			}
		}
	}
}
