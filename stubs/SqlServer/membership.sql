-- stubs/SqlServer: the tables of the ASP.NET membership and role procedures (Procedures*.cs), made
-- once in each new database, before the platform's own scripts. PostgreSQL, run as it is. Tables
-- and columns are SQL Server's (aspnet_Users.LoweredUserName …) in the lower case the translation
-- gives identifiers, so the platform's own SQL and seed rows can use them. Dates are UTC, as the
-- providers write them; 1754-01-01 stands for "none", as in SQL Server's.
create table aspnet_applications (
    applicationname text not null,
    loweredapplicationname text not null unique,
    applicationid uuid primary key default gen_random_uuid(),
    description text
);

create table aspnet_users (
    applicationid uuid not null references aspnet_applications,
    userid uuid primary key default gen_random_uuid(),
    username text not null,
    loweredusername text not null,
    mobilealias text,
    isanonymous boolean not null default false,
    lastactivitydate timestamp not null,
    unique (applicationid, loweredusername)
);

-- password: as the provider encodes it (passwordformat 0 clear, 1 hashed, 2 encrypted) with passwordsalt.
create table aspnet_membership (
    applicationid uuid not null references aspnet_applications,
    userid uuid primary key references aspnet_users,
    password text not null,
    passwordformat integer not null default 0,
    passwordsalt text not null,
    mobilepin text,
    email text,
    loweredemail text,
    passwordquestion text,
    passwordanswer text,
    isapproved boolean not null,
    islockedout boolean not null,
    createdate timestamp not null,
    lastlogindate timestamp not null,
    lastpasswordchangeddate timestamp not null,
    lastlockoutdate timestamp not null,
    failedpasswordattemptcount integer not null,
    failedpasswordattemptwindowstart timestamp not null,
    failedpasswordanswerattemptcount integer not null,
    failedpasswordanswerattemptwindowstart timestamp not null,
    comment text
);

create table aspnet_roles (
    applicationid uuid not null references aspnet_applications,
    roleid uuid primary key default gen_random_uuid(),
    rolename text not null,
    loweredrolename text not null,
    description text,
    unique (applicationid, loweredrolename)
);

create table aspnet_usersinroles (
    userid uuid not null references aspnet_users,
    roleid uuid not null references aspnet_roles,
    primary key (userid, roleid)
);
