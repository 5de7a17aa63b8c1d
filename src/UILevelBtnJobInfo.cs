/// <summary>
/// Pairs a job name string with an additional job data string.
/// </summary>
public class UILevelBtnJobInfo
{
    public string jobName;
    public string additionalJobData;
}
