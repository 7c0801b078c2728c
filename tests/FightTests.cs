using UnityEngine;
using Xunit;

public class FightTests : SceneTest {
	FightingRuleManager StartFight(){
		Load(Levels.Title);
		Levels.options.Start2Player();
		Play(2);
		return Levels.fight;
	}

	[Fact]
	public void LegHitsKnockOutAFighterAndReportTheDeathToTheRules(){
		FightingRuleManager rules = StartFight();
		GameObject target = rules.player2Players[0];
		TFHealthController health = target.GetComponent<TFHealthController>();

		for(int i = 0; i < 19; i++){
			Levels.Kick(rules.player1Players[0], target);
		}
		Assert.Equal(5, health.currentHealth);
		Assert.Equal(0, rules.player2Deaths);

		Levels.Kick(rules.player1Players[0], target);
		Assert.True(target.GetComponent<MainCharacter3D>().isDead);
		Assert.Equal(1, rules.player2Deaths);
		Assert.True(health.eyesDead.activeSelf);
		Levels.Kick(rules.player1Players[0], target);
		Assert.Equal(1, rules.player2Deaths);
	}
}
