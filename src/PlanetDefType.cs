// Planet def ids (the code names only the first planet).
public enum PlanetDefType {
	THE_GRASSLANDS = 0
}
