// Planet def ids.
public enum PlanetDefType {
	THE_GRASSLANDS = 0,
	THE_MOON = 1,
	MARS = 2
}
