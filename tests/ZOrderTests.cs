using Xunit;
using Xunit.Abstractions;
public class ZOrderTests
{
    readonly ITestOutputHelper _out;
    public ZOrderTests(ITestOutputHelper o) { _out = o; }
    [Fact]
    public void TutorialThenTask()
    {
        new TutorialTests(_out).TutorialStepsAdvanceOnlyOnATapInsideTheirRectAndTheEndIsKept();
        new TutorialTests(_out).AWeakGuideShowsOnItsPageAfterItsPrerequisiteAndOnlyOnce();
        new TaskTests().TaskListIsAcceptedAndACompletedTasksRewardIsClaimed();
    }
}
