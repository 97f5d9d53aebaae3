/// <summary>
/// Stats of one truck model, made for its Vehicle2D on first use.
/// </summary>
public class Vehicle2DModelStats {
    private Vehicle2D vehicle;

    public Vehicle2DModelStats(Vehicle2D vehicle)
    {
        this.vehicle = vehicle;
    }
}
