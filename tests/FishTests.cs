/*
 * Drives the fish StateMachine through processEvent and update, and reads SaveGame's mood from its
 * static StatusGlodu and SelectedTheme. Parallel runs are turned off for the whole assembly
 * because the test classes share static state, such as SaveGame's fields, Levels and the Shop
 * instance a Game run leaves behind.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FishTests {
	/// <summary>
	/// Calls update once per Time.deltaTime step until the steps add up to seconds, so 0 or less
	/// runs no update; Time.deltaTime must be above zero for the loop to end.
	/// </summary>
	static void Updates(StateMachine sm, float seconds) {
		for (float t = 0; t < seconds; t += Time.deltaTime) sm.update();
	}

	[Fact]
	public void TransitionIsTakenOnlyFromTheCurrentState() {
		var sm = new StateMachine();
		// Neither event has a transition out of the starting Plywanie, so both are ignored.
		sm.processEvent(transitionEvent.zjedzony);
		sm.processEvent(transitionEvent.palec_blisko);
		Assert.Same(sm.Plywanie, sm.getCurrentState());
		sm.processEvent(transitionEvent.wpadlo_jedzenie);
		Assert.Same(sm.PlywanieDoJedzenia, sm.getCurrentState());
	}

	[Fact]
	public void EventDuringBlokadaIsDroppedNotQueued() {
		var sm = new StateMachine();
		sm.processEvent(transitionEvent.wpadlo_jedzenie);
		Assert.True(sm.getCurrentState().blokada_timer > 0);
		sm.processEvent(transitionEvent.brak_jedzenia);
		Assert.Same(sm.PlywanieDoJedzenia, sm.getCurrentState());
		// After 0.3 s the blokada is over, yet the state has not moved, so the brak_jedzenia sent
		// during it was dropped.
		Updates(sm, 0.3f);
		Assert.Same(sm.PlywanieDoJedzenia, sm.getCurrentState());
		sm.processEvent(transitionEvent.brak_jedzenia);
		Assert.Same(sm.RozgladanieSie, sm.getCurrentState());
	}

	[Fact]
	public void UpdateRaisesTimerOnceTheStayIsOver() {
		var sm = new StateMachine();
		// The stay in Plywanie ends between 4.9 and 5.1 s, and update then raises the timer event
		// that leads to RozgladanieSie.
		Updates(sm, 4.9f);
		Assert.Same(sm.Plywanie, sm.getCurrentState());
		Updates(sm, 0.2f);
		Assert.Same(sm.RozgladanieSie, sm.getCurrentState());
	}

	[Fact]
	public void FoodStatesIgnoreTheTimer() {
		var sm = new StateMachine();
		sm.processEvent(transitionEvent.wpadlo_jedzenie);
		Updates(sm, 10);
		Assert.Same(sm.PlywanieDoJedzenia, sm.getCurrentState());
		sm.processEvent(transitionEvent.jedzenie_w_zasiegu);
		Updates(sm, 10);
		Assert.Same(sm.PatrzyNaJedznie, sm.getCurrentState());
	}

	[Theory]
	[InlineData(2880, 0, eFishMood.Normal, 1f)]
	[InlineData(2881, 0, eFishMood.Agressive, 2f)]
	[InlineData(7200, 0, eFishMood.Agressive, 2f)]
	[InlineData(7201, 0, eFishMood.Depressed, 0.49f)]
	[InlineData(7201, 3, eFishMood.Normal, 1f)]
	public void FishMoodFollowsHungerUnlessAThemeIsOn(int glod, int theme, eFishMood mood, float speed) {
		// SaveGame is a component, so it needs a GameObject, but getFishMood reads the static
		// fields set next. Up to 2880 gives Normal at 1, 2881 to 7200 gives Agressive at 2, above
		// 7200 gives Depressed at 0.49, and SelectedTheme 3 keeps Normal whatever the hunger.
		SaveGame save = new GameObject("SaveGame").AddComponent<SaveGame>();
		SaveGame.StatusGlodu = glod;
		SaveGame.SelectedTheme = theme;
		Assert.Equal(mood, save.getFishMood());
		Assert.Equal(speed, save.mood_speed_modifier);
		// Put back so later tests start with no theme.
		SaveGame.SelectedTheme = 0;
	}
}
