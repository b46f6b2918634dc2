-- Tables of Mono's SqliteMembershipProvider and SqliteRoleProvider (names as App.config gives them).
CREATE TABLE IF NOT EXISTS "Users" (
    "pId" uniqueidentifier NOT NULL PRIMARY KEY,
    "Username" varchar(255) NOT NULL,
    "ApplicationName" varchar(255) NOT NULL,
    "Email" varchar(128) NULL,
    "Comment" varchar(255) NULL,
    "Password" varchar(255) NOT NULL,
    "PasswordQuestion" varchar(255) NULL,
    "PasswordAnswer" varchar(255) NULL,
    "IsApproved" bit NOT NULL,
    "LastActivityDate" datetime NULL,
    "LastLoginDate" datetime NULL,
    "LastPasswordChangedDate" datetime NULL,
    "CreationDate" datetime NULL,
    "IsLockedOut" bit NOT NULL,
    "LastLockedOutDate" datetime NULL,
    "FailedPasswordAttemptCount" integer NOT NULL DEFAULT 0,
    "FailedPasswordAttemptWindowStart" datetime NULL,
    "FailedPasswordAnswerAttemptCount" integer NOT NULL DEFAULT 0,
    "FailedPasswordAnswerAttemptWindowStart" datetime NULL,
    UNIQUE ("Username", "ApplicationName")
);
CREATE TABLE IF NOT EXISTS "Roles" (
    "Rolename" varchar(255) NOT NULL,
    "ApplicationName" varchar(255) NOT NULL,
    PRIMARY KEY ("Rolename", "ApplicationName")
);
CREATE TABLE IF NOT EXISTS "UsersInRoles" (
    "Username" varchar(255) NOT NULL,
    "Rolename" varchar(255) NOT NULL,
    "ApplicationName" varchar(255) NOT NULL,
    PRIMARY KEY ("Username", "Rolename", "ApplicationName")
);
