/*
 * The player actions that goals count. The makers share their names and values with GameType.
 */
public enum GoalActionID
{
	FrozenYoghurtMaker = 0,
	ColdCandyRocksMaker = 1,
	PopsiclesMaker = 2,
	FrozenHotCocoaMaker = 3,
	SodaSlushieMaker = 4,
	IcecreamMaker = 5,
	FirstSession = 10,
	CoinBalance,
	ZeroCoin,
	StoreVisit,
	BuyAll,
	MysteryBooth,
	LockedBooth,
	LargeCoinPack,
	Videos,
	Cpc,
	NoSound,
	Photo,
	Sugars,
	Challenges
}
