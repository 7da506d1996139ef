-- SOLRETOR restaurant database: rooms, transactions, menu data, users.
create table floor (
    floor_id uuid primary key,
    title varchar(50) not null,
    sort_order int not null default 0
);

-- status: 0 free, 1 in use, 2 to be cleared, 3 reserved; transaction_id: the open transaction.
create table room (
    room_id uuid primary key,
    floor_id uuid not null references floor,
    title varchar(50) not null,
    short_cut varchar(20) not null default '',
    enabled boolean not null default true,
    status int not null default 0,
    transaction_id uuid
);

create table room_fee_plan (
    room_fee_plan_id uuid primary key,
    title varchar(50) not null,
    price numeric(18,2) not null default 0
);

create sequence transaction_serial;

-- state: 0 open, 1 completed, 2 checked out (held), 3 voided, 5 merged into another.
create table "transaction" (
    transaction_id uuid primary key,
    serial_number varchar(30) not null unique,
    state int not null default 0,
    start_time timestamp not null,
    end_time timestamp,
    user_code varchar(50),
    customer_name varchar(100),
    customer_count int,
    customer_phone varchar(50),
    customer_company varchar(100),
    remark varchar(500),
    manual_number varchar(50),
    total_item_consumption_amount numeric(18,2) not null default 0,
    total_room_consumption_amount numeric(18,2) not null default 0,
    total_gift_amount numeric(18,2) not null default 0,
    total_discount_amount numeric(18,2) not null default 0,
    concession_amount numeric(18,2) not null default 0,
    coupons_amount numeric(18,2) not null default 0,
    cash_amount numeric(18,2) not null default 0,
    total_amount numeric(18,2) not null default 0,
    total_paied_amount numeric(18,2) not null default 0
);

create table transaction_room (
    transaction_room_id uuid primary key,
    transaction_id uuid not null references "transaction",
    room_id uuid not null references room,
    room_fee_plan_id uuid references room_fee_plan,
    room_fee_type int not null default 0
);

create table item_catelog (
    item_catelog_id uuid primary key,
    title varchar(100) not null,
    index_code varchar(20) not null unique
);

create table item (
    item_id uuid primary key,
    item_catelog_id uuid not null references item_catelog,
    title varchar(100) not null,
    enabled boolean not null default true,
    cost_price numeric(18,2) not null default 0,
    price numeric(18,2) not null default 0,
    unit varchar(20),
    produce_department varchar(50),
    can_override_price boolean not null default false,
    index_code varchar(20) not null unique,
    short_cut varchar(50),
    img_file_name varchar(100)
);

-- trans_item_type: 0 ordered, 1 gift, 2 voided; prepare_type: 0 at once, 1 when raised.
create table transaction_item (
    transaction_item_id uuid primary key,
    transaction_id uuid not null references "transaction",
    item_id uuid not null references item,
    item_title varchar(100),
    unit varchar(20),
    trans_item_type int not null default 0,
    quantity numeric(18,2) not null,
    price numeric(18,2) not null,
    amount numeric(18,2) not null default 0,
    order_cue varchar(100),
    prepare_type int not null default 0,
    order_user_code varchar(50),
    order_terminal varchar(50),
    order_time timestamp,
    confirmed boolean not null default false,
    void_reason varchar(100),
    hasten_count int not null default 0
);

create table order_cue (
    order_cue_id uuid primary key,
    cue varchar(100) not null,
    index_code varchar(20) not null unique
);

create table item_void_reason (
    item_void_reason_id uuid primary key,
    reason varchar(100) not null,
    index_code varchar(20) not null unique
);

create table merge_record (
    merge_record_id uuid primary key,
    from_transaction_id uuid not null references "transaction",
    to_transaction_id uuid not null references "transaction",
    from_room_title varchar(200),
    to_room_title varchar(200),
    merge_time timestamp not null,
    user_code varchar(50)
);

-- password_hash: hex SHA-256 of the UTF-8 password.
create table app_user (
    user_code varchar(50) primary key,
    user_name varchar(100) not null,
    password_hash varchar(64) not null
);

-- The functions granted on this installation (IsFunctionAuthorized).
create table function_auth (
    function_no int primary key,
    title varchar(100) not null
);

-- The data no screen creates: floors, rooms, a fee plan, the first user and the functions.
insert into floor values ('10000000-0000-0000-0000-000000000001', '一楼', 1), ('10000000-0000-0000-0000-000000000002', '二楼', 2);
insert into room (room_id, floor_id, title, short_cut) values
    ('20000000-0000-0000-0000-000000000101', '10000000-0000-0000-0000-000000000001', '101', '101'),
    ('20000000-0000-0000-0000-000000000102', '10000000-0000-0000-0000-000000000001', '102', '102'),
    ('20000000-0000-0000-0000-000000000103', '10000000-0000-0000-0000-000000000001', '103', '103'),
    ('20000000-0000-0000-0000-000000000201', '10000000-0000-0000-0000-000000000002', '201', '201'),
    ('20000000-0000-0000-0000-000000000202', '10000000-0000-0000-0000-000000000002', '202', '202');
insert into room_fee_plan values ('30000000-0000-0000-0000-000000000001', '免房费', 0);
insert into app_user values ('admin', '管理员', encode(sha256(convert_to('admin', 'UTF8')), 'hex'));
insert into function_auth values (3, '前台'), (9, '账单报表'), (10, '菜品管理'), (11, '并台报表'), (13, '营业日报');
