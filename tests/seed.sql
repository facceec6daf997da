TRUNCATE "User", "UserPermission", "Notice", "SysHelp", "SysDictionary", "EvalTarget", "Engine", "EngineModel",
  "EvalModel", "SceneCategory", "Behavior", "EnvironResource", "BehaviorRole", "Knowledge", "Plan" RESTART IDENTITY;
INSERT INTO "User" ("UserName", "Name", "EmailAddress", "PhoneNumber", "ImagePath") VALUES
  ('admin', 'Admin Zhang', 'admin@example.com', '13800000001', '/Download/UserAvatar/old.png'),
  ('plain', 'Plain Li', 'plain@example.com', '13800000002', NULL),
  ('gone', 'Gone Wang', 'gone@example.com', '13800000003', NULL);
INSERT INTO "UserPermission" ("UserId", "Name") VALUES (1, 'Pages.OpenPlatformMg.OpenApiMg.Query'),
  (1, 'Pages.UserHelpInfo'), (1, 'Pages.UserSysSetting.RefreshLang'), (1, 'Pages.UserSysSetting.RefreshCache');
INSERT INTO "SysHelp" ("Title", "Content", "Sequence") VALUES ('Topic C', 'third', 3), ('Topic A', 'first', 1),
  ('Topic B', 'second', 2);
INSERT INTO "SysDictionary" ("DictType", "Value", "Name")
  SELECT t, t || n, t || ' ' || n FROM unnest(ARRAY['EngineModelType', 'EvalTargetType', 'SceneType',
    'BehaviorScoreType', 'BehaviorNonEvolutionType', 'GuideType', 'ResourceType']) t, unnest(ARRAY['1', '2']) n;
INSERT INTO "EvalTarget" VALUES ('t1', 'EvalTarget 1'), ('t2', 'EvalTarget 2');
INSERT INTO "Engine" VALUES ('e1', 'Engine 1'), ('e2', 'Engine 2');
INSERT INTO "EngineModel" VALUES ('m1', 'EngineModel 1'), ('m2', 'EngineModel 2');
INSERT INTO "EvalModel" VALUES ('v1', 'EvalModel 1'), ('v2', 'EvalModel 2');
INSERT INTO "SceneCategory" VALUES ('c1', 'SceneCategory 1'), ('c2', 'SceneCategory 2');
INSERT INTO "Behavior" VALUES ('b1', 'Behavior 1'), ('b2', 'Behavior 2');
INSERT INTO "EnvironResource" VALUES ('r1', 'EnvironResource 1'), ('r2', 'EnvironResource 2');
INSERT INTO "BehaviorRole" VALUES ('o1', 'BehaviorRole 1'), ('o2', 'BehaviorRole 2');
INSERT INTO "Knowledge" VALUES ('k1', 'Knowledge 1'), ('k2', 'Knowledge 2');
INSERT INTO "Plan" VALUES ('p1', 'Plan Root A', NULL), ('p2', 'Plan Root B', NULL), ('p9', 'Plan Child A1', 'p1');
