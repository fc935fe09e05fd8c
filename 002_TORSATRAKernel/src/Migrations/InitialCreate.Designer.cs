using TORSATRA.Kernel.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace TORSATRA.Kernel.Migrations
{
    [DbContext(typeof(ApplicationDbContext))]
    [Migration("20260915091317_InitialCreate")]
    public partial class InitialCreate : Migration
    {
    }
}
