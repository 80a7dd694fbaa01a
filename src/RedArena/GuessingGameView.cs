/*
 * Runs a rock-scissors-paper minigame whose outcome is fixed before play. StartNewGame seeds a
 * GuessingGame with the wanted final result. The player's toggle choice calls OnSelectOption,
 * which rolls for a draw or else takes that result and derives the opponent's hand from it. A
 * coroutine then plays the attack animation and shows the matching result item; a draw starts a
 * new round, and any other result closes the view and dispatches GuessingGameEnd. Init must run
 * first, because it collects the toggles and result items that ResetView uses.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

namespace RedArena {
	public class GuessingGame {
		public GuessingGameState state;
		public GuessingOptionType meOption;
		public GuessingOptionType targetOption;
		public GuessingResult attackResult;
		public bool finalResult;    // ÊúÄÁªàÁªìÊûú ËÉúË¥ü
		public float drawChance = 0.3F;	// Âπ≥Â±ÄÊ¶ÇÁéá 0~1
		
		public int attackResultInt {
			get { return (int)attackResult; }
		}

		public void OnSelectOption () {
			state = GuessingGameState.OptionSelected;

			// With drawChance at 0.3, about three rolls in ten give a draw; otherwise finalResult
			// alone picks Win or Loss, so a round never ends against it.
			if (UnityEngine.Random.Range(0.0f, 1.0f) < drawChance) {
				attackResult = GuessingResult.Draw;
			} else if (finalResult) {
				attackResult = GuessingResult.Win;
			} else {
				attackResult = GuessingResult.Loss;
			}
			targetOption = GetOptionByResult(meOption, attackResult);

			Debug.Log("[GuessingGame] " + Mmo.ObjectUtils.ToStringReflection(this));
		}

		public GuessingOptionType GetOptionByResult(GuessingOptionType selfType, GuessingResult result) {
			int targetOptionInt = (int)selfType;

			if (result == GuessingResult.Win) {
				targetOptionInt --;
			} else if(result == GuessingResult.Loss) {
				targetOptionInt ++;
			}

			// Adding 3 before the modulo keeps the index non-negative, since C# % keeps the sign
			// of the left operand: Rock (0) with Win gives 0-1 = -1, +3 = 2, %3 = 2, Paper.
			targetOptionInt += 3;
			targetOptionInt %= 3;

			return (GuessingOptionType)targetOptionInt;
		}

	}

	public class GuessingGameView : ArenaBaseView{
		[SerializeField]
		private Sprite[] _armSprites;

		[SerializeField]
		private GameObject _bottomBar;

		[SerializeField]
		private float _attackingTime = 0.5F;

		[SerializeField]
		private float _resultShowingTime = 1.0F;
	
		private Toggle[] _optionToggles;
		private Button[] _optionButtons;

		[SerializeField]
		private GameObject _beginGroup;

		[SerializeField]
		private GameObject _battleResult;
		private GameObject[] _battleResultItems;
		//  0 Âπ≥Âº
		//  1 ËÉúÂà©
		//  2 Â§±Ë¥•


		[SerializeField]
		private Animation _attackAni;

		[SerializeField]
		private Image _meArmImage;

		[SerializeField]
		private Image _targetArmImage;

		private GuessingGame _game = new GuessingGame();

		public void Init() {
			_optionToggles = _bottomBar.GetComponentsInChildren<Toggle>();

			// Toggle order under the bottom bar maps to option order, so the first child is Rock;
			// type is a per-iteration copy, so each listener keeps its own option.
			for (int i = 0; i < _optionToggles.Length; i ++) {
				print(i);
				GuessingOptionType type = (GuessingOptionType)i;
				_optionToggles[i].onValueChanged.AddListener((bool value)=>{
					if (value) {
						Debug.Log(type);
						OnSelectedOption(type);
					}
				});
			}

			// Child order must match the GuessingResult values, since ShowResultText shows the
			// child whose index equals the result code.
			_battleResultItems = new GameObject[_battleResult.transform.childCount];
			for (int i = 0; i < _battleResult.transform.childCount; i ++) {
				_battleResultItems[i] = _battleResult.transform.GetChild(i).gameObject;
			}

			ResetView();
		}

		public void StartNewGame(bool finalResult) {
			Debug.LogFormat("[GuessingGameView] StartNewGame {0}", finalResult);
			// A fresh game drops the previous round's state and restores the default drawChance.
			_game = new GuessingGame();
			_game.state = GuessingGameState.Idle;
			_game.finalResult = finalResult;
			StartRound();
		}

		private void StartRound() {
			Debug.Log("[GuessingGameView] StartRound");
			ResetView();
			_game.state = GuessingGameState.RoundStarted;

			_battleResult.SetActive(false);
			_beginGroup.SetActive(true);
			_bottomBar.GetComponent<CanvasGroup>().interactable = true;
		}

		private void OnSelectedOption(GuessingOptionType optionType) {
			Debug.LogFormat("[GuessingGameView] OnSelectedOption {0}", optionType);
			// Ignores further toggles once a choice is made, until StartRound sets the state back.
			if (_game.state == GuessingGameState.OptionSelected) {
				return;
			}

			_game.meOption = optionType;
			_game.OnSelectOption();

			_beginGroup.SetActive(false);
			_bottomBar.GetComponent<CanvasGroup>().interactable = false;

			_meArmImage.gameObject.SetActive(true);
			_targetArmImage.gameObject.SetActive(true);

			// Arm sprites are indexed by option value, so the array needs three entries in enum
			// order.
			_meArmImage.sprite = _armSprites[(int)_game.meOption];
			_meArmImage.SetNativeSize();

			_targetArmImage.sprite = _armSprites[(int)_game.targetOption];
			_targetArmImage.SetNativeSize();

			StartCoroutine(DoAttacking());
		}

		IEnumerator DoAttacking() {
			_attackAni.Play();
			yield return new WaitForSeconds(0.8F);

			ShowResultText(_game.attackResultInt);
			yield return new WaitForSeconds(1.5F);

			// Only a draw loops back to a new round with the same finalResult.
			if (_game.attackResult == GuessingResult.Draw) {
				StartRound();
			} else {
				Close();
				contextDispatcher.Dispatch(ArenaEventType.GuessingGameEnd);
			}
		}

		private void ShowResultText(int code) {
			Debug.LogFormat("[GuessingGameView] ShowResultText {0}", code);
			_battleResult.SetActive(true);
			for (int i = 0; i < _battleResultItems.Length; i ++) {
				_battleResultItems[i].SetActive(code == i);
			}
		}

		private void ResetView() {
			foreach (var toggle in _optionToggles) {
				// Clearing without notify keeps OnSelectedOption from firing during the reset.
				toggle.SetIsOnWithoutNotify(false);
			}
			_attackAni.Rewind();
			_attackAni.Stop();
			_beginGroup.SetActive(true);
			_battleResult.SetActive(false);
			_meArmImage.gameObject.SetActive(false);
			_targetArmImage.gameObject.SetActive(false);
		}

	}
}
