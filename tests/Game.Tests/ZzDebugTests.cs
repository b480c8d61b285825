using Xunit;
using Xunit.Abstractions;
public class ZzDebugTests : BootTest
{
	readonly ITestOutputHelper o;
	public ZzDebugTests(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Dbg()
	{
		Fresh();
		ToMenu();
		o.WriteLine(Do("tap GUIContainer/00_GameModeNew/MenuBtns[1]"));
		o.WriteLine(Do("show GUIContainer/00_GameModeNew/MenuBtns[0]"));
	}
}
