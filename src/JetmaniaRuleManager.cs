/*
 * An empty subclass, with only RuleManager's shared ball-game rules and fields.
 */
using UnityEngine;

public class JetmaniaRuleManager : RuleManager {
	
}
