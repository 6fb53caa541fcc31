/*
 * Enumerations for the drawing tool's mode and for which menu screen is showing.
 */
using UnityEngine;

[System.Serializable]
public enum DrawState {
	DrawDominos = 0,
	DrawDominoJunction,
	EraseDominos,
	DrawNothing
}

[System.Serializable]
public enum ScreenState {
	onMainMenu,
	onOptions,
	onStore,
	onAct1Menu,
	onAct2Menu,
	onAct3Menu,
	onAct4Menu
}
