using System.CodeDom.Compiler;
using System.Linq;
using System.Text;
using Bootstrap;
using Caseflow.Sessions;
using Cysavik.Kernel;
using Microsoft.CSharp;
using Native;
using ScriptHosting;
using Scripting;
using Xunit;

namespace Cysavik.Tests
{
	public class ScriptTests
	{
		/// <summary>
		/// A script built with a plain compiler, without the runners' hidden references.
		/// </summary>
		internal static CompilerResults Compile(string source)
		{
			return new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters(new[] { typeof(BSCaseContext).Assembly.Location, "System.dll" }) { GenerateInMemory = true }, source);
		}

		static BSCaseContext Context(BSCase c, string format, int unitLength)
		{
			BSCaseRegistry registry = new BSCaseRegistry { Name = "project" };
			registry.CaseVariables.Add(new BSCaseVariable { Name = "v", Value = "x" });
			BSCaseContext context = new BSCaseContext(registry);
			context.WriteState(new CaseSession(c, Encoding.GetEncoding(TSCommonStatement.BSCODEPAGE_GB2312)) { UnitFormat = format, UnitLength = unitLength });
			return context;
		}

		[Fact]
		public void ContextWorksOnTheFramesAndTheCaseOfItsSession()
		{
			BSCase c = new BSCase { Name = "c1", Request = "AB12" };
			c.Respond[1] = "xxxx";
			BSCaseContext context = Context(c, "AI", 2);
			context.ReadState().MatchData = new byte[] { 0x10, 0x20, 0xFE, 0xFF };

			Assert.Equal("AB", context.GetRequestValue(0));
			Assert.Equal("12849", context.GetRequestValue(1));
			Assert.Equal(0xF0 + 2, context.SetRespondValue(1, 1, "-1"));
			Assert.Equal(new byte[] { 0x78, 0x78, 0xFF, 0xFF }, context.GetRespondData(1));
			Assert.Equal("-2", context.GetMatchValue(1));
			Assert.Equal(new byte[] { 0x10, 0x20 }, context.GetMatchData(0));

			// Case settings are the case's own fields; GotoCase and messages stay in the session.
			context.ExpectedRespond = 2;
			context.Timeout = 1.5;
			context.GotoCase(3);
			context.AppendMsg("a");
			context.AppendMsg("b");
			context.SetVariant("k", 7);
			Assert.Equal(2, c.RespondIndex);
			Assert.Equal(1, c.Timeout);
			Assert.Equal(3, context.ReadState().GotoOffset);
			Assert.Equal("ab", context.Msg);
			Assert.Equal(7, context.GetVariant("k"));
			Assert.Equal("project", context.CaseProjectName);
			Assert.Equal("c1", context.CaseName);

			// Text and bytes use the comm code page, GB2312 by default: two bytes per character.
			byte[] text = context.EncodeString("测试");
			Assert.Equal(4, text.Length);
			Assert.Equal("试", context.DecodeString(text, 2, 2));
		}

		[Fact]
		public void FactoryPicksTheRunnerByLanguageAndTheNativeRunnerRoundTripsTheRequest()
		{
			string[] saved = ScriptRunnerFactory.GetPluginNames();
			ScriptRunnerFactory.SetPluginNames(new[] { "a", "b" });
			try
			{
				Assert.Null(ScriptRunnerFactory.Create(BSScriptLanguage.None, "s"));
				Assert.IsType<ScriptHost>(ScriptRunnerFactory.Create(BSScriptLanguage.CSharp, "s"));
				using (ScriptRunner runner = ScriptRunnerFactory.Create(BSScriptLanguage.CScript, "s.c"))
				{
					Assert.IsType<NativeScriptRunner>(runner);
					Assert.Equal("s.c", runner.Script);
					BSCaseContext context = Context(new BSCase { Request = "PING", RespondIndex = 1 }, null, 0);
					context.Power = true;
					context.WriteStage(BSCaseContext.BSSTAGE_RESPOND);

					// The stand-in engine echoes the request as the response and names the step, script and plugins.
					Assert.Equal(0, runner.Evaluate("s.c", context));
					Assert.Equal("PING", Encoding.ASCII.GetString(context.GetRespondData(1)));
					Assert.Equal("respond s.c a|b|", context.Msg);
					Assert.True(context.Power);

					runner.Run("t.c", new string[0]);
					context.WriteStage(BSCaseContext.BSSTAGE_REQUEST);
					runner.Evaluate("s.c", context);
					Assert.Equal("request t.c ", context.Msg);
					context.WriteStage(BSCaseContext.BSSTAGE_EXECUTE);
					Assert.Equal(0, runner.Evaluate("s.c", context));
					Assert.Equal(-1, runner.Evaluate("", context));
				}
			}
			finally
			{
				ScriptRunnerFactory.SetPluginNames(saved);
			}
		}

		[Fact]
		public void ManagedRunnerReportsItsBuildAndRunsTheScriptOnTheContext()
		{
			const string source = "using Cysavik.Kernel; public static class S { public static bool Evaluate(BSCaseContext c) { " +
				"c.SetRespondValue(c.ExpectedRespond, 0, c.DecodeString(c.GetRequestData(), 0, 2)); c.SetCaseVariable(\"v\", c.GetCaseVariable(\"v\") + \"!\"); " +
				"c.AppendMsg(c.CaseName); c.GotoCase(2); return (int)c.GetVariant(\"go\") > 0; } }";
			ScriptRunner runner = ScriptRunnerFactory.Create(BSScriptLanguage.CSharp, source);
			BSCase c = new BSCase { Name = "c1", Request = "OK" };
			c.Respond[0] = "--";
			BSCaseContext context = Context(c, "A", 2);

			// The hidden compiler version and references are placeholders here, so the first
			// Evaluate builds the script, the build reports them unresolved, and the script stops.
			int stop = runner.Evaluate("s", context);
			Assert.Contains(runner.Results.Errors.Cast<CompilerError>(), e => e.ErrorNumber == "CS0006");
			CompilerResults first = runner.Results;
			runner.Run("s", new[] { source });
			Assert.Same(first, runner.Results);
			runner.Run("s", new[] { source + " " });
			Assert.NotSame(first, runner.Results);

			// A build without the hidden references runs the script's entry on the case context.
			runner.Results = Compile(source);
			Assert.False(runner.Results.Errors.HasErrors);
			// Without the variant the script throws, with 0 it returns false: both stop the case.
			Assert.Equal(stop, runner.Evaluate("s", context));
			context.SetVariant("go", 0);
			Assert.Equal(stop, runner.Evaluate("s", context));
			context.SetVariant("go", 1);
			Assert.NotEqual(stop, runner.Evaluate("s", context));
			Assert.Equal("OK", Encoding.ASCII.GetString(context.GetRespondData(0)));
			Assert.Equal("x!!!", context.GetCaseVariable("v"));
			Assert.Equal("c1c1c1", context.Msg);
			Assert.Equal(2, context.ReadState().GotoOffset);
		}
	}
}
