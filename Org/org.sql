-- 组织数据库结构
create table view_type (
    id serial primary key,
    name text not null
);
insert into view_type (name) values ('默认组织视图');

create table dept (
    id bigserial primary key,
    code text not null unique,
    name text not null,
    parent_id bigint references dept (id) on delete cascade,
    view_type_id int not null references view_type (id),
    node_type int not null default 0,
    biz_type_id text,
    level_type_id text,
    details text
);

create table org_user (
    id bigserial primary key,
    code text not null unique,
    name text not null,
    sex int not null default 0,
    dept_id bigint references dept (id) on delete cascade,
    password text not null default md5(''),
    image bytea,
    details text
);

create table user_rel (
    id bigserial primary key,
    user_id bigint not null references org_user (id) on delete cascade,
    dept_id bigint not null references dept (id) on delete cascade,
    rel_type int not null,
    is_leader boolean not null default false
);

create table role_group (
    id bigserial primary key,
    name text not null
);

create table role (
    id bigserial primary key,
    group_id bigint not null references role_group (id) on delete cascade,
    code text,
    name text not null
);

-- 变更记录：每次增删改一行
create table change_log (
    id bigserial primary key,
    table_name text not null,
    row_id bigint not null,
    operation text not null,
    change_time timestamp not null default clock_timestamp()
);

create function log_change() returns trigger as $$
begin
    insert into change_log (table_name, row_id, operation)
    values (TG_TABLE_NAME, case when TG_OP = 'DELETE' then OLD.id else NEW.id end, TG_OP);
    return null;
end
$$ language plpgsql;

create trigger dept_log after insert or update or delete on dept for each row execute function log_change();
create trigger org_user_log after insert or update or delete on org_user for each row execute function log_change();
create trigger user_rel_log after insert or update or delete on user_rel for each row execute function log_change();
create trigger role_group_log after insert or update or delete on role_group for each row execute function log_change();
create trigger role_log after insert or update or delete on role for each row execute function log_change();
