namespace ShiftAssistance.Models {
/// <summary>
/// The weight of each day of the week.
/// </summary>
public class DayValue {
	public int Id { get; set; }
	public double Monday { get; set; }
	public double Tuesday { get; set; }
	public double Wednesday { get; set; }
	public double Thursday { get; set; }
	public double Friday { get; set; }
	public double Saturday { get; set; }
	public double Sunday { get; set; }
}
}
