/*
 * Holds the complete EF Core model of ApplicationDbContext as a baseline that the migrations
 * tooling compares against when a new migration is added, so each difference between it and the
 * current model becomes migration steps. BuildModel works in three passes over entity types named
 * by string. The first pass gives each entity its columns, key, indexes and table. The second
 * gives each dependent its required many-to-one relationships with cascading deletes, and the
 * third declares the collection navigations on the principal side. Changes belong in the entity
 * configuration followed by a new migration, because a hand edit here shifts the baseline that the
 * next comparison starts from.
 */
#pragma warning disable 1591
using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Migrations
{
    /// <summary>
    /// The attribute ties this snapshot to ApplicationDbContext, so the tooling compares only
    /// migrations for that context against this model and not those of another context in the same
    /// assembly.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::TORSATRA.Kernel.Context.ApplicationDbContext))]
    class ApplicationDbContextModelSnapshot : global::Microsoft.EntityFrameworkCore.Infrastructure.ModelSnapshot
    {
        /// <summary>
        /// Every entity is first declared with its scalar properties. This way the relationship
        /// blocks further down bind their foreign keys to Guid columns that are already typed, and
        /// do not introduce new properties of their own.
        /// </summary>
        protected override void BuildModel(global::Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records which EF Core release captured this model; the tooling reads it, and it does
            // not become a table or column setting.
            modelBuilder
                .HasAnnotation("ProductVersion", "10.0.11");

            // Login rows for employees. Username and HashedPassword carry no IsRequired, so both
            // map to nullable columns. MagicGuid is a required string of at most 100 characters,
            // stored as text rather than as a Guid property.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Application.ApplicationLogin.ApplicationLoginRecord", b =>
                {
                    // Every entity in this model uses a Guid key with ValueGeneratedOnAdd, so EF
                    // assigns a new Guid when an entity whose key is still unset is added, and the
                    // value lands in a TEXT column.
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // EmployeeId is a non-nullable Guid, so the column cannot hold null even
                    // without IsRequired; the relationship block in the second pass makes it the
                    // foreign key into Employees.
                    b.Property<global::System.Guid>("EmployeeId")
                        .HasColumnType("TEXT");

                    b.Property<string>("HashedPassword")
                        .HasMaxLength(25)
                        .HasColumnType("TEXT");

                    b.Property<string>("MagicGuid")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // HasMaxLength gives an upper bound only, so shorter values and the null
                    // allowed above pass this model unchanged.
                    b.Property<string>("Username")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The index is not unique, so the schema lets one employee own several login
                    // rows; it serves lookups by employee and the cascade delete from Employees.
                    b.HasIndex("EmployeeId");

                    b.ToTable("UserLogins", (string)null);
                });

            // Per-employee rights, each a required Right string with an integer Flags value. No
            // unique index covers EmployeeId together with Right, so the schema accepts the same
            // right twice for one employee.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Application.UserRights.UserRightsRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("EmployeeId")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Right")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Like the other foreign-key indexes here, this one is non-unique and exists
                    // so rows can be found and cascaded by their parent key.
                    b.HasIndex("EmployeeId");

                    b.ToTable("UserRights", (string)null);
                });

            // Per-employee settings holding a required Theme and two integer week counts with no
            // range set in the model. The EmployeeId index below is non-unique, so more than one
            // settings row per employee is allowed by the schema.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Application.UserSettings.UserSettingsRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("EmployeeId")
                        .HasColumnType("TEXT");

                    b.Property<int>("EmployeeScheduleWeeks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Theme")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>("VacationScheduleWeeks")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("EmployeeId");

                    b.ToTable("UserSettings", (string)null);
                });

            // Branches sit at the top of the basic hierarchy: departments and projects both point
            // at a branch. Code is limited to 5 characters and Name to 60.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Basic.Branches.BranchRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Code")
                        .IsRequired()
                        .HasMaxLength(5)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(60)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // A unique index on Code means a second branch with a code already in use is
                    // rejected by the database at SaveChanges, raising an update error instead of
                    // creating a duplicate.
                    b.HasIndex("Code")
                        .IsUnique();

                    b.ToTable("Branches", (string)null);
                });

            // Calculation periods, each with a unique Code of up to 10 characters and a start and
            // end date. Nothing in the model requires PeriodStart to fall on or before PeriodEnd.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Basic.CalculationPeriods.CalculationPeriodRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Code")
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    // Properties are listed key first and then alphabetically, which is why
                    // PeriodEnd appears before PeriodStart; the order here says nothing about
                    // which date matters more.
                    b.Property<global::System.DateOnly>("PeriodEnd")
                        .HasColumnType("TEXT");

                    b.Property<global::System.DateOnly>("PeriodStart")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("Code")
                        .IsUnique();

                    b.ToTable("CalculationPeriods", (string)null);
                });

            // Each department belongs to exactly one branch through the required BranchId set up
            // in the second pass.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Basic.Departments.DepartmentRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("BranchId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(60)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BranchId");

                    b.ToTable("Departments", (string)null);
                });

            // Employees carry a unique Code of up to 5 characters and a required DepartmentId.
            // IsActive is a plain column, so deactivated employees stay in the table with all
            // their dependent rows.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Basic.Employees.EmployeeRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Code")
                        .IsRequired()
                        .HasMaxLength(5)
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("DepartmentId")
                        .HasColumnType("TEXT");

                    // A bool property maps to an INTEGER column here, as do the other IsActive and
                    // IsSystem flags in this model.
                    b.Property<bool>("IsActive")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(60)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The Code index is unique, while the DepartmentId index below is not; many
                    // employees share a department but no two share a code.
                    b.HasIndex("Code")
                        .IsUnique();

                    b.HasIndex("DepartmentId");

                    b.ToTable("Employees", (string)null);
                });

            // Projects belong to one branch and have a unique Code of up to 15 characters, longer
            // than the codes of branches and employees.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Basic.Projects.ProjectRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("BranchId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Code")
                        .IsRequired()
                        .HasMaxLength(15)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsActive")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(60)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BranchId");

                    b.HasIndex("Code")
                        .IsUnique();

                    b.ToTable("Projects", (string)null);
                });

            // Suppliers stand alone: no relationship in this model points at them, so deleting a
            // supplier cascades nowhere. Name is capped at 30 characters, not the 60 used for most
            // other names.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Basic.Suppliers.SupplierRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Code")
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsActive")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(30)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("Code")
                        .IsUnique();

                    b.ToTable("Suppliers", (string)null);
                });

            // One row assigns an employee schedule item, through ScheduleTypeId, to an employee on
            // a date within a schedule group. The date is a DateOnly stored as text.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule.EmployeeScheduleRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("EmployeeId")
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("ScheduleGroupId")
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("ScheduleTypeId")
                        .HasColumnType("TEXT");

                    b.Property<global::System.DateOnly>("Timestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ScheduleGroupId");

                    b.HasIndex("ScheduleTypeId");

                    // The unique index allows one row per employee, date and group. For example,
                    // employee E on day D can have one entry in group G and a second one in group
                    // G2, but not two in G. Because EmployeeId leads this index, no separate
                    // EmployeeId index is declared.
                    b.HasIndex("EmployeeId", "Timestamp", "ScheduleGroupId")
                        .IsUnique();

                    b.ToTable("EmployeeSchedule", (string)null);
                });

            // A catalog of employee schedule types, each with a Code of up to 2 characters, a
            // Description, an integer Hours, an HtmlColor of up to 7 characters and an IsSystem
            // flag. No index makes Code unique, so two items may share a code.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems.EmployeeScheduleItemRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Code")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(60)
                        .HasColumnType("TEXT");

                    b.Property<int>("Hours")
                        .HasColumnType("INTEGER");

                    b.Property<string>("HtmlColor")
                        .IsRequired()
                        .HasMaxLength(7)
                        .HasColumnType("TEXT");

                    // IsSystem is only a column in this model; nothing here stops rows carrying it
                    // from being edited or deleted.
                    b.Property<bool>("IsSystem")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("EmployeeScheduleItems", (string)null);
                });

            // Hours per project, department and calculation period. No unique index covers the
            // three foreign keys together, so the schema allows several rows for the same
            // combination, and each row depends on all three parents.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.ProjectHours.ProjectHoursRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("DepartmentId")
                        .HasColumnType("TEXT");

                    b.Property<int>("Hours")
                        .HasColumnType("INTEGER");

                    b.Property<global::System.Guid>("PeriodId")
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("ProjectId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("DepartmentId");

                    b.HasIndex("PeriodId");

                    b.HasIndex("ProjectId");

                    b.ToTable("ProjectHours", (string)null);
                });

            // A join table between schedule groups and employees, modelled as its own entity with
            // its own Guid key. No unique index covers the pair, so the same employee can be
            // linked to one group more than once at the database level.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee.ScheduleGroupEmployeeRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("EmployeeId")
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("ScheduleGroupId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("EmployeeId");

                    b.HasIndex("ScheduleGroupId");

                    b.ToTable("ScheduleGroupEmployeeLinks", (string)null);
                });

            // A join table between schedule groups and projects, shaped like the employee link
            // table, with its own key and no uniqueness on the pair.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject.ScheduleGroupProjectRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("ProjectId")
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("ScheduleGroupId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ProjectId");

                    b.HasIndex("ScheduleGroupId");

                    b.ToTable("ScheduleGroupProjectLinks", (string)null);
                });

            // Schedule groups belong to one department and carry an IsActive flag and a required
            // name of up to 60 characters.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.ScheduleGroups.ScheduleGroupRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("DepartmentId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsActive")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(60)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("DepartmentId");

                    b.ToTable("ScheduleGroups", (string)null);
                });

            // A vacation entry ties an employee and a date to a vacation schedule item. Unlike
            // EmployeeSchedule, there is no group column.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.VacationSchedule.VacationScheduleRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("EmployeeId")
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("ScheduleTypeId")
                        .HasColumnType("TEXT");

                    b.Property<global::System.DateOnly>("Timestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ScheduleTypeId");

                    // The unique index allows one vacation row per employee per date. For example,
                    // a second entry for employee E on day D fails even when it uses a different
                    // item. Because EmployeeId leads this index, it has no separate index.
                    b.HasIndex("EmployeeId", "Timestamp")
                        .IsUnique();

                    b.ToTable("VacationSchedule", (string)null);
                });

            // Vacation schedule items have the same columns as employee schedule items but live in
            // their own table, so the two catalogs never share rows or keys.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems.VacationScheduleItemRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Code")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(60)
                        .HasColumnType("TEXT");

                    b.Property<int>("Hours")
                        .HasColumnType("INTEGER");

                    b.Property<string>("HtmlColor")
                        .IsRequired()
                        .HasMaxLength(7)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsSystem")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("VacationScheduleItems", (string)null);
                });

            // Year schedule rows have no employee: each one maps a date to a year schedule item
            // for the whole database.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.YearSchedule.YearScheduleRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<global::System.Guid>("ScheduleTypeId")
                        .HasColumnType("TEXT");

                    b.Property<global::System.DateOnly>("Timestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ScheduleTypeId");

                    // Timestamp alone is unique, so each date can appear only once in this table
                    // across all rows.
                    b.HasIndex("Timestamp")
                        .IsUnique();

                    b.ToTable("YearSchedule", (string)null);
                });

            // Year schedule items match the other item catalogs except that they have no IsSystem
            // column.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.YearScheduleItems.YearScheduleItemRecord", b =>
                {
                    b.Property<global::System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Code")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(60)
                        .HasColumnType("TEXT");

                    b.Property<int>("Hours")
                        .HasColumnType("INTEGER");

                    b.Property<string>("HtmlColor")
                        .IsRequired()
                        .HasMaxLength(7)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("YearScheduleItems", (string)null);
                });

            // The second pass reopens entities by name to add relationships. Each relationship is
            // a required many-to-one with cascading delete, so deleting an employee also deletes
            // that employee's login rows.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Application.ApplicationLogin.ApplicationLoginRecord", b =>
                {
                    // HasOne names the reference navigation on the dependent and WithMany the
                    // collection on EmployeeRecord; both names must match properties on the record
                    // classes for the model to line up.
                    b.HasOne("TORSATRA.Kernel.Features.Basic.Employees.EmployeeRecord", "Employee")
                        .WithMany("UserLogins")
                        .HasForeignKey("EmployeeId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Employee");
                });

            modelBuilder.Entity("TORSATRA.Kernel.Features.Application.UserRights.UserRightsRecord", b =>
                {
                    b.HasOne("TORSATRA.Kernel.Features.Basic.Employees.EmployeeRecord", "Employee")
                        .WithMany("UserRights")
                        .HasForeignKey("EmployeeId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Employee");
                });

            modelBuilder.Entity("TORSATRA.Kernel.Features.Application.UserSettings.UserSettingsRecord", b =>
                {
                    b.HasOne("TORSATRA.Kernel.Features.Basic.Employees.EmployeeRecord", "Employee")
                        .WithMany("UserSettings")
                        .HasForeignKey("EmployeeId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Employee");
                });

            // Deleting a branch deletes its departments through this cascade.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Basic.Departments.DepartmentRecord", b =>
                {
                    b.HasOne("TORSATRA.Kernel.Features.Basic.Branches.BranchRecord", "Branch")
                        .WithMany("Departments")
                        .HasForeignKey("BranchId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Branch");
                });

            // Cascades chain: deleting one branch removes its departments, then each department's
            // employees, and then each employee's logins, rights, settings, schedule entries,
            // vacation entries and group links.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Basic.Employees.EmployeeRecord", b =>
                {
                    b.HasOne("TORSATRA.Kernel.Features.Basic.Departments.DepartmentRecord", "Department")
                        .WithMany("Employees")
                        .HasForeignKey("DepartmentId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Department");
                });

            modelBuilder.Entity("TORSATRA.Kernel.Features.Basic.Projects.ProjectRecord", b =>
                {
                    b.HasOne("TORSATRA.Kernel.Features.Basic.Branches.BranchRecord", "Branch")
                        .WithMany("Projects")
                        .HasForeignKey("BranchId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Branch");
                });

            // A schedule entry has three required parents, and removing any one of them deletes
            // the entry. For example, deleting a single employee schedule item deletes every entry
            // that uses it, across all employees and groups.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule.EmployeeScheduleRecord", b =>
                {
                    b.HasOne("TORSATRA.Kernel.Features.Basic.Employees.EmployeeRecord", "Employee")
                        .WithMany("ScheduledItems")
                        .HasForeignKey("EmployeeId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("TORSATRA.Kernel.Features.Scheduling.ScheduleGroups.ScheduleGroupRecord", "ScheduleGroup")
                        .WithMany("ScheduledItems")
                        .HasForeignKey("ScheduleGroupId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems.EmployeeScheduleItemRecord", "ScheduleType")
                        .WithMany("ScheduledItems")
                        .HasForeignKey("ScheduleTypeId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Employee");

                    b.Navigation("ScheduleGroup");

                    b.Navigation("ScheduleType");
                });

            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.ProjectHours.ProjectHoursRecord", b =>
                {
                    b.HasOne("TORSATRA.Kernel.Features.Basic.Departments.DepartmentRecord", "Department")
                        .WithMany("ProjectHours")
                        .HasForeignKey("DepartmentId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    // The foreign key is PeriodId while the navigation is CalculationPeriod. The
                    // name does not follow the navigation-plus-Id pattern, which is why it is
                    // stated explicitly.
                    b.HasOne("TORSATRA.Kernel.Features.Basic.CalculationPeriods.CalculationPeriodRecord", "CalculationPeriod")
                        .WithMany("ProjectHours")
                        .HasForeignKey("PeriodId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("TORSATRA.Kernel.Features.Basic.Projects.ProjectRecord", "Project")
                        .WithMany("ProjectHours")
                        .HasForeignKey("ProjectId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    // Navigations within a block are listed alphabetically, not in the order the
                    // relationships were declared above.
                    b.Navigation("CalculationPeriod");

                    b.Navigation("Department");

                    b.Navigation("Project");
                });

            // A link row is deleted when either its employee or its schedule group is deleted.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee.ScheduleGroupEmployeeRecord", b =>
                {
                    b.HasOne("TORSATRA.Kernel.Features.Basic.Employees.EmployeeRecord", "Employee")
                        .WithMany("ScheduleGroupEmployeeLinks")
                        .HasForeignKey("EmployeeId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("TORSATRA.Kernel.Features.Scheduling.ScheduleGroups.ScheduleGroupRecord", "ScheduleGroup")
                        .WithMany("EmployeeLinks")
                        .HasForeignKey("ScheduleGroupId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Employee");

                    b.Navigation("ScheduleGroup");
                });

            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject.ScheduleGroupProjectRecord", b =>
                {
                    b.HasOne("TORSATRA.Kernel.Features.Basic.Projects.ProjectRecord", "Project")
                        .WithMany("ScheduleGroupProjectLinks")
                        .HasForeignKey("ProjectId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("TORSATRA.Kernel.Features.Scheduling.ScheduleGroups.ScheduleGroupRecord", "ScheduleGroup")
                        .WithMany("ProjectLinks")
                        .HasForeignKey("ScheduleGroupId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Project");

                    b.Navigation("ScheduleGroup");
                });

            // Deleting a department deletes its schedule groups, and through them the groups'
            // schedule entries and both kinds of link rows.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.ScheduleGroups.ScheduleGroupRecord", b =>
                {
                    b.HasOne("TORSATRA.Kernel.Features.Basic.Departments.DepartmentRecord", "Department")
                        .WithMany("ScheduleGroups")
                        .HasForeignKey("DepartmentId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Department");
                });

            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.VacationSchedule.VacationScheduleRecord", b =>
                {
                    b.HasOne("TORSATRA.Kernel.Features.Basic.Employees.EmployeeRecord", "Employee")
                        .WithMany("ScheduledVacationItems")
                        .HasForeignKey("EmployeeId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    // The ScheduleType navigation here points at VacationScheduleItems, not
                    // EmployeeScheduleItems, even though both schedule entities use the same
                    // navigation name.
                    b.HasOne("TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems.VacationScheduleItemRecord", "ScheduleType")
                        .WithMany("ScheduledItems")
                        .HasForeignKey("ScheduleTypeId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Employee");

                    b.Navigation("ScheduleType");
                });

            // The only parent of a year schedule row is its item, so deleting one year schedule
            // item deletes every date that uses it.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.YearSchedule.YearScheduleRecord", b =>
                {
                    b.HasOne("TORSATRA.Kernel.Features.Scheduling.YearScheduleItems.YearScheduleItemRecord", "ScheduleType")
                        .WithMany("ScheduledItems")
                        .HasForeignKey("ScheduleTypeId")
                        .OnDelete(global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ScheduleType");
                });

            // The third pass declares the principal-side collections; each name here matches a
            // WithMany name in the second pass.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Basic.Branches.BranchRecord", b =>
                {
                    b.Navigation("Departments");

                    b.Navigation("Projects");
                });

            modelBuilder.Entity("TORSATRA.Kernel.Features.Basic.CalculationPeriods.CalculationPeriodRecord", b =>
                {
                    b.Navigation("ProjectHours");
                });

            // Departments fan out to three dependent sets, so deleting a department reaches
            // employees, project hours and schedule groups at once.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Basic.Departments.DepartmentRecord", b =>
                {
                    b.Navigation("Employees");

                    b.Navigation("ProjectHours");

                    b.Navigation("ScheduleGroups");
                });

            // Employees own six collections, and every one of them cascades from the employee.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Basic.Employees.EmployeeRecord", b =>
                {
                    b.Navigation("ScheduleGroupEmployeeLinks");

                    b.Navigation("ScheduledItems");

                    b.Navigation("ScheduledVacationItems");

                    b.Navigation("UserLogins");

                    b.Navigation("UserRights");

                    b.Navigation("UserSettings");
                });

            modelBuilder.Entity("TORSATRA.Kernel.Features.Basic.Projects.ProjectRecord", b =>
                {
                    b.Navigation("ProjectHours");

                    b.Navigation("ScheduleGroupProjectLinks");
                });

            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems.EmployeeScheduleItemRecord", b =>
                {
                    b.Navigation("ScheduledItems");
                });

            // ScheduledItems is a name used on several principals, and each one refers to its own
            // dependent type; here it means EmployeeSchedule rows.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.ScheduleGroups.ScheduleGroupRecord", b =>
                {
                    b.Navigation("EmployeeLinks");

                    b.Navigation("ProjectLinks");

                    b.Navigation("ScheduledItems");
                });

            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems.VacationScheduleItemRecord", b =>
                {
                    b.Navigation("ScheduledItems");
                });

            // The last block gives year schedule items their collection of YearSchedule rows,
            // which pairs with the ScheduleType reference declared in the second pass.
            modelBuilder.Entity("TORSATRA.Kernel.Features.Scheduling.YearScheduleItems.YearScheduleItemRecord", b =>
                {
                    b.Navigation("ScheduledItems");
                });
#pragma warning restore 612, 618
        }
    }
}
