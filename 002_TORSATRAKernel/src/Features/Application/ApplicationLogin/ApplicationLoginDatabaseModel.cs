/*
 * Tells Entity Framework Core how to map ApplicationLoginRecord: its key, its column length limits
 * and its required link to an employee who can own many login records.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace TORSATRA.Kernel.Features.Application.ApplicationLogin;

/// <summary>
/// Defines the database model for the ApplicationLogin entity.
/// </summary>
public static class ApplicationLoginDatabaseModel
{
    public static void OnModelCreating(ModelBuilder modelBuilder) => modelBuilder.Entity<ApplicationLoginRecord>(entity =>
    {
        entity.HasKey(e => e.Id);
        entity.Property(e => e.EmployeeId).IsRequired();
        entity.Property(e => e.Username);
        entity.Property(e => e.HashedPassword);

        entity.Property(e => e.MagicGuid).HasMaxLength(100);
        // These limits add to the bare Property calls above rather than redefining those
        // properties.
        entity.Property(e => e.Username).HasMaxLength(20);
        entity.Property(e => e.HashedPassword).HasMaxLength(25);
        // Deleting an employee also deletes all of that employee's login records.
        entity.HasOne(e => e.Employee)
            .WithMany(c => c.UserLogins)
            .HasForeignKey(e => e.EmployeeId)
            .IsRequired()
            .OnDelete(DeleteBehavior.Cascade);
    });
}
