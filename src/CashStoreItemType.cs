// Cash store item def ids that the code names (rows of cashstoreitems.json, appended by save
// version); the diamond packs and time warps are not named.
public enum CashStoreItemType {
	STARTER_PACK = 0,
	DOUBLE_COINS = 6,
	DOUBLE_DAMAGE = 7,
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
