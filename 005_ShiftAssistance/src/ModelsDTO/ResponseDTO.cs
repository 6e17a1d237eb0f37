/*
 * Carries a call's outcome as three strings: code, message and status.
 */
namespace ShiftAssistance.ModelsDTO {
public class ResponseDTO {
	public string Code { get; set; }
	public string Message { get; set; }
	public string Status { get; set; }
}
}
