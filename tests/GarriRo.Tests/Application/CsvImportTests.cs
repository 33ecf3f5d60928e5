/*
 * Checks that CsvImportService.ImportAsync reports header problems and blank input. Each case
 * writes its text to a temporary file, imports it, and compares the error list and the three
 * counts. The service is built with a null repository, so only paths that stop before any row is
 * stored can be tested here.
 */
using GarriRo.Application.Services;

namespace GarriRo.Tests.Application;

public class CsvImportTests
{
    // The paths tested here return before the repository is used.
    private readonly CsvImportService _import = new(null!);

    private async Task<GarriRo.Application.Interfaces.CsvImportResult> Import(string content)
    {
        // GetTempFileName creates an empty file on disk, and the finally block deletes it even
        // when the import throws.
        var path = Path.GetTempFileName();
        try
        {
            await File.WriteAllTextAsync(path, content);
            return await _import.ImportAsync(path, CancellationToken.None);
        }
        finally { File.Delete(path); }
    }

    [Fact]
    public async Task A_header_without_a_name_column_is_an_error_on_line_1()
    {
        var result = await Import("Email,Phone\nann@example.com,0600\n");

        Assert.Equal(["Line 1: no FirstName, LastName or Nickname column."], result.Errors);
        Assert.Equal((1, 0, 0), (result.ErrorCount, result.CreatedCount, result.UpdatedCount));
    }

    [Fact]
    public async Task The_header_is_the_first_non_blank_line_and_a_semicolon_in_it_is_the_separator()
    {
        // Split on ';', "Nickname,Alias" is one column, so no name column is found.
        var result = await Import("\n  \nNickname,Alias;Email\nAnn;ann@example.com\n");

        Assert.Equal(["Line 3: no FirstName, LastName or Nickname column."], result.Errors);
    }

    [Fact]
    public async Task A_blank_file_imports_nothing_and_reports_nothing()
    {
        // With only whitespace and newlines there is no header at all, and this is not reported as
        // the missing-column error.
        var result = await Import(" \n\n");

        Assert.Equal((0, 0, 0), (result.ErrorCount, result.CreatedCount, result.UpdatedCount));
        Assert.Empty(result.Errors);
    }
}
