// Cash store item def ids (rows of cashstoreitems.json, appended by save version).
public enum CashStoreItemType {
	STARTER_PACK = 0,
	DIAMOND_PACK_1 = 1,
	DIAMOND_PACK_2 = 2,
	DIAMOND_PACK_3 = 3,
	DIAMOND_PACK_4 = 4,
	DIAMOND_PACK_5 = 5,
	DOUBLE_COINS = 6,
	DOUBLE_DAMAGE = 7,
	TIME_WARP_1 = 8,
	TIME_WARP_2 = 9,
	NO_ADS_PACK = 10,
	TURBO_TAPPER_PACK = 11,
	PROSPECTOR_PACK = 12,
	MORE_FOSSILS = 13,
	JURASSIC_PACK = 14,
	PACK_BUNDLE = 15,
	POWER_UP_BUNDLE = 16,
	RUBY_PACK = 17,
	LUNAR_PACK = 18,
	MARTIAN_PACK = 19
}
