/*
 * The games a booth or goal can lead to: the six makers, the four mini-games and the store booths.
 */
public enum GameType
{
	FrozenYoghurtMaker = 0,
	ColdCandyRocksMaker = 1,
	PopsiclesMaker = 2,
	FrozenHotCocoaMaker = 3,
	SodaSlushieMaker = 4,
	IcecreamMaker = 5,
	FrostTheSnowman = 6,
	PenguinBowling = 7,
	SnowBallFight = 8,
	IceFishing = 9,
	FreeCoinBooth = 99,
	MakerStoreBooth = 100,
	CoinStoreBooth = 101
}
