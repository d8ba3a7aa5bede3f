/*
 * Tests run ValidaXmlDoc.Main end to end on the example XML and schema files, then check the
 * report it writes, the windows it opens and whether the input files are released afterward. Each
 * test gets a new temporary folder for its report, and the static bValid flag is set back to true
 * by reflection. Dispose disposes all open forms and deletes the folder. Runs that show a message
 * box go through RunDismissing, which records the closed forms' titles in closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EMens;
using Xunit;

public class ValidaXmlDocTests : IDisposable
{
  static readonly string Example = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example");
  /// <summary>
  /// A random folder name under the temp path keeps each test's report apart from every other
  /// test's.
  /// </summary>
  readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
  readonly string report;
  readonly List<string> closed = new List<string>();

  public ValidaXmlDocTests()
  {
    Directory.CreateDirectory(dir);
    report = Path.Combine(dir, "report.rtf");
    // Each run of the program is a new process, where bValid starts true.
    typeof(ValidaXmlDoc).GetField("bValid", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
  }

  public void Dispose()
  {
    // The list is copied first because disposing a form removes it from OpenForms, which would
    // break a live enumeration.
    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
      f.Dispose();
    Directory.Delete(dir, true);
  }

  static string Ex(string name) { return Path.Combine(Example, name); }

  // Runs Main while a timer closes the message box (and any form open beside it), keeping their titles.
  void RunDismissing(params string[] args)
  {
    using (Timer t = new Timer { Interval = 200 })
    {
      // A Windows Forms timer ticks only while Main is pumping messages, so closing the open forms
      // lets a blocked Main go on.
      t.Tick += delegate
      {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
        {
          closed.Add(f.Text);
          f.Close();
        }
      };
      t.Start();
      ValidaXmlDoc.Main(args);
    }
  }

  [Fact]
  public void ValidDocumentReportsOnlyValid()
  {
    ValidaXmlDoc.Main(new[] { Ex("valid.xml"), Ex("example.xsd"), report });
    Assert.Equal("Documento valido\r\n", File.ReadAllText(report));
    // The run leaves the document and the schema closed.
    File.Open(Ex("valid.xml"), FileMode.Open, FileAccess.Read, FileShare.None).Close();
    File.Open(Ex("example.xsd"), FileMode.Open, FileAccess.Read, FileShare.None).Close();
  }

  [Fact]
  public void InvalidDocumentReportsTraceAndError()
  {
    ValidaXmlDoc.Main(new[] { Ex("invalid.xml"), Ex("example.xsd"), report });
    string r = File.ReadAllText(report);
    // Each element name follows __Ele__ and its value follows __Val__. Here tipo's value is empty.
    Assert.Contains(" __Ele__ dip\r\n __Ele__ cf __Val__ RSSMRA\r\n __Ele__ tipo __Val__ \r\n __Ele__ nome __Val__ Mario", r);
    Assert.Matches(@"__Err1__ Riga=1 Posizione=\d+ __FineErr1__ The 'ore' element has an invalid value", r);
    Assert.DoesNotContain("Documento valido", r);
  }

  [Fact]
  public void ProgressBarCountsElements()
  {
    ValidaXmlDoc.Main(new[] { Ex("valid.xml"), Ex("example.xsd"), report });
    // Last picks this run's progress window, since earlier forms stay open until Dispose.
    ProgressBar bar = Application.OpenForms.OfType<clsFormProBar>().Last().progressBar1;
    Assert.Equal(4, bar.Maximum);
    Assert.True(bar.Value > 0);
  }

  [Fact]
  public void TooFewArgumentsShowsMessageAndWritesNothing()
  {
    RunDismissing(Ex("valid.xml"), Ex("example.xsd"));
    // This title lacks the ".exe" of the title for a report that cannot be created, so the two
    // failures can be told apart.
    Assert.Equal(new[] { "Paghe-EMens errore in xsdvalid " }, closed);
    Assert.Empty(Directory.GetFiles(dir));
  }

  [Fact]
  public void ReportThatCannotBeCreatedStopsBeforeTheRun()
  {
    RunDismissing(Ex("valid.xml"), Ex("example.xsd"), Path.Combine(dir, "missing", "report.rtf"));
    // Only the message box was open: no progress window, so no run.
    Assert.Equal(new[] { "Paghe-EMens errore in xsdvalid.exe " }, closed);
  }

  [Fact]
  public void UnreadableDocumentReportsErr2()
  {
    // The document path points into the empty temp folder, so reading it fails while the schema is
    // still released.
    RunDismissing(Path.Combine(dir, "missing.xml"), Ex("example.xsd"), report);
    Assert.Contains("Paghe-EMens errore in xsdvalid ", closed);
    Assert.Contains("\n __Err2__", File.ReadAllText(report));
    File.Open(Ex("example.xsd"), FileMode.Open, FileAccess.Read, FileShare.None).Close();
  }
}
