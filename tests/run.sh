#!/usr/bin/env bash
# Starts the site, loads tests/seed.sql, checks each job with curl (psql where the result lies in
# the database), prints "N passed, N failed" and stops what it started.
cd "$(dirname "$0")/.." || exit 1
pg_lsclusters -h 2>/dev/null | grep -q online && pg_was_up=1
bash start.sh > /dev/null || exit 1
B=http://127.0.0.1:8080 J=$(mktemp) X=Localization/IwbZero/IwbZero.xml pass=0 fail=0
cp $X $J.xml
stop() {
  kill $(cat .run/mono.pid .run/nginx.pid)
  [ -n "$pg_was_up" ] || kill $(head -1 /var/lib/postgresql/15/main/postmaster.pid)
  cp $J.xml $X
}
trap stop EXIT
db() { PGPASSWORD=weplatform PGOPTIONS="-c client_min_messages=warning" psql -qtA -h 127.0.0.1 -U weplatform -d weplatform "$@"; }
get() { curl -s -b $J -c $J "$@"; }
code() { get -o /dev/null -w '%{http_code}' "$@"; }
as() { rm -f $J; get -o /dev/null "$B/Account/Login?userName=$1"; }
check() { if eval "$2"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAILED: $1"; fi; }
db -f tests/seed.sql

check "sign-in gate" '[[ $(get -o /dev/null -w "%{http_code} %{redirect_url}" $B/Help/Index) == "302 $B/Account/Login?ReturnUrl="* ]]'
as plain
check "403 without permission" '[ $(code $B/OpenPlatform/OpenApi)$(code $B/Help/Index)$(code $B/Setting/CacheRefresh) = 403403403 ]'
as admin
check "OpenApi with permission" '[ $(code $B/OpenPlatform/OpenApi) = 200 ]'
ok=1
for p in EngineModel/{Engine,Component,ReportTemplate} {EvalReportTemplate,EvalTarget,EmergencyPlan}/Index \
  OpenPlatform/{OpenApi,SceneFlow} ResourceLib/{Plan,Supply,SceneCategory} Home/ChangePassword; do
  get $B/$p | grep -q "<h2>${p/\// }</h2>" || ok=0; done
check "pages open" '((ok))'
ok=1
for e in EngineModel/EvalModel:Target EngineModel/Model:Engine,Model EngineModel/EvalTarget:TargetType \
  ResourceLib/SceneInfo:Category,Behavior,Environment,SceneType,BehaviorType,BehaviorType2,GuideType \
  ResourceLib/BehaviorInfo:Category,Role,Knowledge,Environment ResourceLib/Knowledge:Plan ResourceLib/Prompt:GuideType \
  ResourceLib/EnvironResourceInfo:ResourceType ResourceLib/BehaviorRole:Role,Category \
  WePlayer/Package:Category,SceneType,GuideType,EngineModel,EvalModel,ResourceType WePlayer/SceneFlow:Category,SceneType,GuideType; do
  body=$(get $B/${e%%:*})
  l=${e#*:}
  for n in ${l//,/ }; do grep -qE "name=\"$n\">(<option[^>]*>[^<]+</option>){2}" <<< "$body" || ok=0; done
done
check "option lists" '((ok))'
check "plan tree" '[ "$(get $B/ResourceLib/Knowledge | grep -oE ">(&nbsp;)*Plan [^<]+" | tr -d "\n")" = ">Plan Root A>&nbsp;&nbsp;Plan Child A1>Plan Root B" ]'
check "help by sequence" '[ "$(get $B/Help/Index | grep -o "Topic ." | tr -d "\n")" = "Topic ATopic BTopic C" ]'
check "profile" '[ $(get $B/Home/UserProfile | grep -cE "admin|Admin Zhang|admin@example.com|13800000001") = 4 ]'
get -o /dev/null -d "RealName=New Name&EmailAddress=new@example.com&PhoneNumber=139" $B/Home/UpdateUserProfile
check "update profile" '[ "$(db -c "SELECT \"Name\" || \"EmailAddress\" || \"PhoneNumber\" FROM \"User\" WHERE \"Id\" = 1")" = "New Namenew@example.com139" ]'
png=iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==
rm -rf Download/UserAvatar Logs && mkdir -p Download/UserAvatar && touch Download/UserAvatar/old.png
get -o /dev/null --data-urlencode "Avatar=data:image/png;base64,$png" $B/Home/UpdateAvatar
check "avatar" '[ -s Download/UserAvatar/1@@admin.png ] && [ ! -e Download/UserAvatar/1@admin.png ] && [ ! -e Download/UserAvatar/old.png ] &&
  [ "$(db -c "SELECT \"ImagePath\" FROM \"User\" WHERE \"Id\" = 1")" = /Download/UserAvatar/1@@admin.png ]'
get -o /dev/null --data-urlencode "Avatar=data:image/png;base64,$png" $B/Home/UpdateAvatar
check "second avatar" '[ -s Download/UserAvatar/1@@admin.png ]'
check "bad avatar" 'get -d Avatar=bm90IGFuIGltYWdl $B/Home/UpdateAvatar | grep -q "\"Success\":false.*修改头像"'
check "notice" '[ $(get $B/Home/T/hello) = ok ] && [ "$(db -c "SELECT count(*) FROM \"Notice\" WHERE \"TenantId\" = 1 AND \"UserId\" = 4 AND \"Message\" = '"'hello'"' AND \"Severity\" = 1")" = 1 ]'
sed -i 's/欢迎使用/Welcome back/' $X
check "lang refresh" 'get $B/Home/Index | grep -q 欢迎使用 && get $B/Setting/LangRefresh | grep -q "\"Success\":true" &&
  get $B/Home/Index | grep -q "Welcome back" && grep -q "Refreshed localization source: IwbZero" Logs/debug.log'
for id in "" QueryCache; do
  db -c "UPDATE \"SysDictionary\" SET \"Name\" = 'Scene ${id:-all}' WHERE \"Value\" = 'SceneType1'"
  check "cache refresh ${id:-all}" '! get $B/WePlayer/SceneFlow | grep -q ">Scene ${id:-all}<" &&
    get $B/Setting/CacheRefresh/$id | grep -q "\"Success\":true" && get $B/WePlayer/SceneFlow | grep -q ">Scene ${id:-all}<"'
done
as gone
db -c 'DELETE FROM "User" WHERE "UserName" = '"'gone'"
check "profile of a removed user" 'get -d RealName=x $B/Home/UpdateUserProfile | grep -q "\"Success\":false.*修改个人信息"'
echo "$pass passed, $fail failed"
((fail == 0))
