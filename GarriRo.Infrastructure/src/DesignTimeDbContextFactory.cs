using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using GarriRo.Infrastructure.Persistence;

namespace GarriRo.Infrastructure;

public class DesignTimeDbContextFactory : IDesignTimeDbContextFactory<GarriRoDbContext>
{
    public GarriRoDbContext CreateDbContext(string[] args)
    {
        var options = new DbContextOptionsBuilder<GarriRoDbContext>();
        // The CLI runs against the dev working directory; design-time
        // builds always go to the source-tree database, never to
        // %LocalAppData%. Migrations don't depend on the DB content.
        options.UseSqlite("Data Source=garriro.db");
        return new GarriRoDbContext(options.Options);
    }
}
