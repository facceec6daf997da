CREATE TABLE IF NOT EXISTS "User" ("Id" bigserial PRIMARY KEY, "UserName" text NOT NULL UNIQUE, "Name" text,
  "EmailAddress" text, "PhoneNumber" text, "ImagePath" text);
CREATE TABLE IF NOT EXISTS "UserPermission" ("Id" bigserial PRIMARY KEY, "UserId" bigint NOT NULL, "Name" text NOT NULL);
CREATE TABLE IF NOT EXISTS "Notice" ("Id" bigserial PRIMARY KEY, "TenantId" int, "UserId" bigint NOT NULL,
  "Message" text, "Severity" int NOT NULL);
CREATE TABLE IF NOT EXISTS "SysHelp" ("Id" serial PRIMARY KEY, "Title" text, "Content" text, "Sequence" int NOT NULL);
CREATE TABLE IF NOT EXISTS "SysDictionary" ("Id" serial PRIMARY KEY, "DictType" text NOT NULL, "Value" text NOT NULL,
  "Name" text NOT NULL);
CREATE TABLE IF NOT EXISTS "EvalTarget" ("Id" text PRIMARY KEY, "Name" text NOT NULL);
CREATE TABLE IF NOT EXISTS "Engine" ("Id" text PRIMARY KEY, "Name" text NOT NULL);
CREATE TABLE IF NOT EXISTS "EngineModel" ("Id" text PRIMARY KEY, "Name" text NOT NULL);
CREATE TABLE IF NOT EXISTS "EvalModel" ("Id" text PRIMARY KEY, "Name" text NOT NULL);
CREATE TABLE IF NOT EXISTS "SceneCategory" ("Id" text PRIMARY KEY, "Name" text NOT NULL);
CREATE TABLE IF NOT EXISTS "Behavior" ("Id" text PRIMARY KEY, "Name" text NOT NULL);
CREATE TABLE IF NOT EXISTS "EnvironResource" ("Id" text PRIMARY KEY, "Name" text NOT NULL);
CREATE TABLE IF NOT EXISTS "BehaviorRole" ("Id" text PRIMARY KEY, "Name" text NOT NULL);
CREATE TABLE IF NOT EXISTS "Knowledge" ("Id" text PRIMARY KEY, "Name" text NOT NULL);
CREATE TABLE IF NOT EXISTS "Plan" ("Id" text PRIMARY KEY, "Name" text NOT NULL, "ParentId" text);
