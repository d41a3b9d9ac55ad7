/// <summary>
/// One level: its name, how many clowns come and how far apart, the pies and the points to reach.
/// </summary>
public class LevelData {
    public string name;
    public int clownsTotal;
    public float clownDelay;
    public int pies;
    public int pointsNeeded;

    public LevelData(string name, int clownsTotal, float clownDelay, int pies, int pointsNeeded) {
        this.name = name;
        this.clownsTotal = clownsTotal;
        this.clownDelay = clownDelay;
        this.pies = pies;
        this.pointsNeeded = pointsNeeded;
    }
}
