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
DO $$
DECLARE t text;
BEGIN
  FOREACH t IN ARRAY ARRAY['EvalTarget', 'Engine', 'EngineModel', 'EvalModel', 'SceneCategory', 'Behavior',
    'EnvironResource', 'BehaviorRole', 'Knowledge'] LOOP
    EXECUTE format('INSERT INTO %I VALUES (%L, %L), (%L, %L)', t, t || '1', t || ' 1', t || '2', t || ' 2');
  END LOOP;
END $$;
INSERT INTO "Plan" VALUES ('p1', 'Plan Root A', NULL), ('p2', 'Plan Root B', NULL), ('p9', 'Plan Child A1', 'p1');
